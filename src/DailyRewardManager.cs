using UnityEngine;

/// <summary>
/// The daily reward panel; the menus hold a reference to it.
/// </summary>
public class DailyRewardManager : MonoBehaviour
{
}
