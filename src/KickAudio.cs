/*
 * Gives audio and haptic feedback for shots and moves obstacles in response to ball hits,
 * listening to Shoot and GoalDetermine static events only while enabled. Each sound plays a random
 * clip from its array and is skipped when the sound preference is 0. With sound on, a pole hit
 * also spawns a particle at the contact point, and with vibration on it gives a medium haptic
 * pulse. A hit on an Obstacle_Char stops the current obstacle and plays its death, and 1.5 seconds
 * later ResetAfterDeath resumes the walk or sets the character idle.
 */
using UnityEngine;
using TapticPlugin;


public class KickAudio : MonoBehaviour {

	public AudioClip[] kickSfx;
	public AudioClip[] GoalSuccessSfx;
	public AudioClip[] GoalFailSfx;
	public AudioClip[] PoleHitSfx;
	public AudioSource _audioSource;
	public GameObject particleForPoleHit;

	private GameObject obstacle;
    
    

	void OnEnable(){
		
		Shoot.EventShoot += OnShoot;
		GoalDetermine.EventFinishShoot +=OnGoalEvent;
		Shoot.EventOnCollisionEnter += OnCollisionEnter;
	}

	void OnDisable(){
		
		Shoot.EventShoot -= OnShoot;
		GoalDetermine.EventFinishShoot -=OnGoalEvent;
		Shoot.EventOnCollisionEnter -= OnCollisionEnter;
	}

	public void OnGoalEvent(bool isGoal , Area area){

		if(PreferenceManager.GetSoundState == 0)
			return;
		
		if(isGoal)
		{
			// Random.Range with ints excludes the upper bound, so a 3-clip array yields indices 0
			// to 2, and each array needs at least one clip.
			int rnd = Random.Range(0,GoalSuccessSfx.Length);
			_audioSource.PlayOneShot(GoalSuccessSfx[rnd]);

		}
		else
		{
			int rnd = Random.Range(0,GoalFailSfx.Length);
			_audioSource.PlayOneShot(GoalFailSfx[rnd]);
		}


	
	}

	private void OnShoot(){
        
		if(PreferenceManager.GetSoundState == 0)
			return;

            int rnd = Random.Range(0, kickSfx.Length);


            _audioSource.PlayOneShot(kickSfx[rnd]);
        

    }

	private void OnCollisionEnter(Collision other){
        
		
		string collidedTag  = other.gameObject.tag;

		if(collidedTag.Equals("Player")||collidedTag.Equals("Obstacle") || collidedTag.Equals("Net") ||  collidedTag.Equals("Wall") || collidedTag.Equals("Pole"))
		{
			if(collidedTag.Equals("Pole") == true)
			{
				
				if(PreferenceManager.GetSoundState == 1)
				{
					int rnd = Random.Range(0,PoleHitSfx.Length);
					_audioSource.PlayOneShot(PoleHitSfx[rnd]);
					Instantiate(particleForPoleHit,other.contacts[0].point,Quaternion.identity);
				}
				

				if(PreferenceManager.GetVibrationState == 1)
					TapticManager.Impact(ImpactFeedback.Medium);
			}
			
		}
		else if(other.gameObject.tag.Equals("Obstacle_Char"))
		{
			obstacle = other.gameObject;
			// isHitByBall lets each character die once, so further contacts with the same body
			// don't replay the death or schedule the reset again.
			if(!other.gameObject.GetComponent<ObstacleHit>().isHitByBall)
			{
				// False makes the current obstacle cancel its LeanTween walk.
				GameplayReferences.instance.obstaclemanager.obstacle.GetComponent<ObstacleScript>().OnBallHit.Invoke(false);
				obstacle.GetComponent<ObstacleHit>().PlayHitAudio();
				obstacle.GetComponent<ObstacleHit>().ParentAnimator.SetTrigger("Die");
				obstacle.GetComponent<ObstacleHit>().isHitByBall = true;
				Invoke("ResetAfterDeath",1.5f);
			}
		}
		
	}

	private void ResetAfterDeath(){
		if(GameplayReferences.instance.isTimerRunning == true)
		{
			if(!GameplayReferences.instance.obstaclemanager.isGameOver){
				if(GameplayReferences.instance.obstaclemanager.obstacle.GetComponent<ObstacleScript>().CanMove)
				{
					GameplayReferences.instance.obstaclemanager.obstacle.GetComponent<ObstacleScript>().OnBallHit.Invoke(true);
					// OnBallHit(true) restarts the walk through MoveObstacle, which sets
					// isMovingRight first, so this branch triggers MoveRight; the null checks
					// cover a character destroyed during the delay.
					if(GameplayReferences.instance.obstaclemanager.isMovingRight == true && obstacle != null)
						obstacle.GetComponent<ObstacleHit>().ParentAnimator.SetTrigger("MoveRight");
					else if(obstacle != null)
						obstacle.GetComponent<ObstacleHit>().ParentAnimator.SetTrigger("MoveLeft");
				}
				else
				{
					if(obstacle != null)
						obstacle.GetComponent<ObstacleHit>().ParentAnimator.SetTrigger("Idle");
				}
			}
		}
	}
}
