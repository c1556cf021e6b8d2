/*
 * Refreshes _RemoteSettings each time RemoteSettings.Updated fires. Each entry marked isString
 * gets its value split on commas, subscribers to the static OnRemoteSettings event are then
 * called, and finally the received flag is set.
 */
using System;
using UnityEngine;

public class RemoteSettingManager : MonoBehaviour {

    public delegate void RemoteSettingsAction();
    public static event RemoteSettingsAction OnRemoteSettings;
    public RemoteDataType[] _RemoteSettings;

    public int currentIndex = 0;

    public bool HasRecievedRemoteSettings = false;

    // Use this for initialization
    void Start()
    {
        RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(GotRemoteSettings);
    }


    void OnDestroy()
    {
        // A new delegate over the same method and target compares equal, so this removes the
        // handler added in Start.
        RemoteSettings.Updated -= new RemoteSettings.UpdatedEventHandler(GotRemoteSettings);
    }

    void GotRemoteSettings()
    {


        for (int i = 0; i < _RemoteSettings.Length; i++)
        {
            if (_RemoteSettings[i].isString)
            {
                // A value "a,b,c" becomes three entries, one per index that currentIndex can pick.
                // A missing key gives the one-element array {"Null"}.
                _RemoteSettings[i].value = RemoteSettings.GetString(_RemoteSettings[i].Key, "Null").Split(',');
            }
        }

        // The null check skips the call when nothing has subscribed.
        if (OnRemoteSettings != null)
            OnRemoteSettings();

        HasRecievedRemoteSettings = true;

    }

    // Update is called once per frame
    void Update()
    {

    }
}
[Serializable]
public class RemoteDataType
{
    public string Key;
    public bool isString;
    public bool isBool;
    public bool isInt;
    public bool IsFloat;
    [Header("RunTime")]
    public string[] value;
}
