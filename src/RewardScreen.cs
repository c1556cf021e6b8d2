/*
 * Plays sfx through the shared audio handler after passing fixed values to its pitch override.
 */
using UnityEngine;
using UnityEngine.UI;
public class RewardScreen : MonoBehaviour {

    public Text CoinsText;
    public AudioClip sfx;
    public int RewardValue = 200;

	public void PlaySfx()
	{
		ReferenceManager.instance.audioHandler.OverrideModPitch (0.0f, 0.01f);
		ReferenceManager.instance.audioHandler.PlaySingleSoundEffect (sfx);
	}
}
