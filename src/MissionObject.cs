using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Data only. Setting isUnlocked does not swap the sprite on MissionImage by itself.
/// </summary>
public class MissionObject : MonoBehaviour
{
// The Script is attached to the mission prefab

		public int MissionNumber;

		// The mission object texts
		public Text missionNumber;
		public Text description;
		public Text GemsCount;
		public Image MissionImage;

		// Unlocked or locked sprites
		public Sprite MissionUnlockedSprite;
		public Sprite MissionLockedSprite;

		// if the mission is unlocked
		public bool isUnlocked;
}
