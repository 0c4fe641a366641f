/*
 * If no object named "Manager" exists, stores this scene's name in G.previousScene and loads the
 * manager scene, which ManagerDefault later uses to load it back.
 */
using UnityEngine;

namespace Manager
{
    public class SceneNode : MonoBehaviour
    {
        void Awake()
        {
            if (GameObject.Find("Manager") == null)
            {
                G.previousScene = Application.loadedLevelName;
                Application.LoadLevel("managerscene");
            }
        }

        void Update()
        {

        }
    }
}
