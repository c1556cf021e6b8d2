/*
 * Holds an obstacle character's hit flag and its animator, and plays its AudioSource's assigned
 * clip when sound is on.
 */
using UnityEngine;

public class ObstacleHit : MonoBehaviour {

	public Animator ParentAnimator;
	public bool isHitByBall;

	private AudioSource _mySource;

	void Start(){
		isHitByBall = false;
		_mySource = GetComponent<AudioSource>();
	}

	public void PlayHitAudio(){
		if(PreferenceManager.GetSoundState == 1)
		{
			_mySource.PlayOneShot(_mySource.clip);
		}
	}

}
