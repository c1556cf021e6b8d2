// Stand-in for the native popup plug-in (MNPopup, MNFeaturePreview): a device dialog can't be shown here,
// so Show prints the popup and its buttons. Its actions run only when something presses them
// (PressAction / Dismiss), as a person would on the device.
using System.Collections.Generic;
using UnityEngine;

public class MNPopup
{
    public delegate void MNPopupAction();
    /// <summary>The popup on screen, if any.</summary>
    public static MNPopup Shown { get; private set; }
    public string title, message;
    public readonly List<KeyValuePair<string, MNPopupAction>> actions = new List<KeyValuePair<string, MNPopupAction>>();
    MNPopupAction dismissed;

    public MNPopup(string title, string message) { this.title = title; this.message = message; }
    public void AddAction(string title, MNPopupAction action) => actions.Add(new KeyValuePair<string, MNPopupAction>(title, action));
    public void AddDismissListener(MNPopupAction listener) => dismissed = listener;
    public void Show()
    {
        Shown = this;
        Debug.Log("Popup: " + title + " | " + message.Trim() + " | buttons: " + string.Join(", ", actions.ConvertAll(a => a.Key)));
    }
    public void PressAction(string title)
    {
        Shown = null;
        actions.Find(a => a.Key == title).Value?.Invoke();
    }
    public void Dismiss()
    {
        Shown = null;
        dismissed?.Invoke();
    }
}

/// <summary>The plug-in's base for its sample scripts: a plain MonoBehaviour.</summary>
public class MNFeaturePreview : MonoBehaviour { }
