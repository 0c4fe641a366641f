/*
 * Puts each listed object under the current default manager's transform, or destroys it if it
 * already is one of that manager's children. The manager is cached in a static field and refreshed
 * whenever it differs from G.Managers.Default. When all objects are handled, the component removes
 * itself.
 */
using UnityEngine;

public class AttachToManager : MonoBehaviour
{
    public static Manager.ManagerDefault managerDefault;

    public GameObject[] objectsToAttach;

    void Start()
    {
        if (managerDefault == null || managerDefault != G.Managers.Default)
        {
            managerDefault = G.Managers.Default;
        }

        for (int i = 0; i < objectsToAttach.Length; i++)
        {
            bool matched = false;
            for (int y = 0; y < managerDefault.transform.childCount; y++)
            {
                if (managerDefault.transform.GetChild(y).gameObject == objectsToAttach[i])
                {
                    // Setting y to childCount ends the inner loop after the first match.
                    y = managerDefault.transform.childCount;
                    Destroy(objectsToAttach[i]);
                    matched = true;
                }
            }

            if (!matched)
            {
                // An object that matches none of the manager's children is attached.
                objectsToAttach[i].transform.parent = managerDefault.transform;
            }
        }
        Destroy(this);
    }
}
