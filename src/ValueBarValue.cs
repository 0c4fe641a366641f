/*
 * Holds a slider's 0 to 1 value and whether, and under which PlayerPrefs key, ValueBarController
 * saves it.
 */
using UnityEngine;

public class ValueBarValue : MonoBehaviour
{
    public float theFloat;

    public bool useSaving;
    public string saveID;
}
