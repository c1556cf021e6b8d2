/*
 * Plays this object's AudioSource on enable when the sound setting is 1. It destroys the whole
 * object once the animation reports it is done.
 */
using UnityEngine.UI;
using UnityEngine;

public class GoalAnimationText : MonoBehaviour
{

    public AudioClip GoalSfx;

    void OnEnable()
	{
        if (PreferenceManager.GetSoundState == 1) {
            GetComponent<AudioSource>().Play();
        }
    }
    void Start()
	{

	}

	void Update ()
	{
	
	}
	public void OnAnimationDone()
	{
		Destroy(gameObject);
    }
}
