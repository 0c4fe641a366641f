/*
 * Runs the startup options screen. On waking it records the current scene's name and applies the
 * startup screen size. Pressing Return or Space enables startGame. If a level with a different
 * name is loaded while this object exists, the object destroys itself.
 */
using UnityEngine;

namespace Manager.StartupMenu
{
    public class StartupOptions : MonoBehaviour
    {
        public GoToScene startGame;
        private string startupScene;

        void Awake()
        {
            startupScene = Application.loadedLevelName;
            G.ApplyStartupScreenSize();
        }

        void OnLevelWasLoaded()
        {
            if (Application.loadedLevelName != startupScene)
            {
                Destroy(gameObject);
            }
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
            {
                startGame.enabled = true;
            }
        }
    }
}
