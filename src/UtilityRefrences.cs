using UnityEngine;

/// <summary>
/// Scene objects that the persistent managers look up again after each scene load.
/// </summary>
public class UtilityRefrences : MonoBehaviour
{
    public Camera menuCam;
}
