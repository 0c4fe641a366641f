/*
 * Activates every object in objectsToEnable when this component awakes; Start does nothing.
 */
using UnityEngine;

public class EnableOnAwake : MonoBehaviour
{
    public GameObject[] objectsToEnable;

    void Awake()
    {
		for (int i = 0; i < objectsToEnable.Length; i++)
		{
			objectsToEnable[i].SetActive(true);
		}
    }

    void Start()
    {

    }
}
