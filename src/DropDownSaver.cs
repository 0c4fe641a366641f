/*
 * Reads and writes a drop-down's chosen index in PlayerPrefs under saveKey, with 0 when nothing is
 * saved, and sets G.saveFrameCountDown when destroyed.
 */
using UnityEngine;

public class DropDownSaver : MonoBehaviour
{
    public string saveKey;

    public int LoadDropID()
    {
        return PlayerPrefs.GetInt(saveKey, 0);
    }
    public void SaveDropID(int dropID)
    {
        PlayerPrefs.SetInt(saveKey, dropID);
    }

    void OnDestroy()
    {
        G.saveFrameCountDown = 1;
    }
}
