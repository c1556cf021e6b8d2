/*
 * Drives one spawned obstacle, either a single character or a group whose direct children each
 * carry an Animator. If CanMove is set and the timer runs, Start triggers the walk, and
 * MoveObstacle and OnComplete tween the obstacle right and left by DistanceToMove. Each leg's
 * completion starts the next leg and updates the manager's shared isMovingRight flag and each
 * Animator's IsMovingLeft bool. OnBallHit with false cancels the tween, and with true it restarts
 * from the rightward leg. The obstacle destroys itself when the manager raises OnGameOver.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class ObstacleEvent : UnityEvent<bool>{}


public class ObstacleScript : MonoBehaviour {
	public enum ObstacleType{SingleChar,MultiChar}
	public ObstacleType Type;
	public ObstacleEvent OnBallHit = new ObstacleEvent();
	public float DistanceToMove = 2;
	/// <summary>
	/// Used as LeanTween's duration, so it is seconds per leg: a larger value walks slower, e.g. 2
	/// units covered in 3 seconds.
	/// </summary>
	public float MoveSpeed = 3;
	public bool CanMove;
	public bool isOpponent = true;
	private Renderer[] myRender;
	private Animator[] anim;
	public List<GameObject> childsChar = new List<GameObject>();

	private Vector3 lastPos;
	/// <summary>
	/// Removing a listener needs the same delegate instance, so the lambda is kept here.
	/// </summary>
	private UnityAction onGameOver;
	


	void Start(){
		// Each obstacle removes itself on game over; OnDestroy takes the listener back.
		GameplayReferences.instance.obstaclemanager.OnGameOver.AddListener(onGameOver = () => {
			Destroy(gameObject);
		});
		OnBallHit.AddListener((WalkState) =>{
				
			if(WalkState){

				if(Type == ObstacleType.MultiChar)
				{
					foreach(Transform child in transform)
					{
						child.gameObject.GetComponent<Animator>().SetTrigger("MoveRight");
					}
				}
				if(Type == ObstacleType.SingleChar)
				{
					gameObject.GetComponent<Animator>().SetTrigger("MoveRight");
				}

				MoveObstacle();
			}
			else{

				// Cancelling every tween on this object also drops the pending completion
				// callback, which ends the back-and-forth loop.
				LeanTween.cancel(gameObject);
			}
		});

		if(CanMove == true && GameplayReferences.instance.isTimerRunning == true)
		{
			
			if(Type == ObstacleType.MultiChar)
			{
				foreach(Transform child in transform)
				{
					child.gameObject.GetComponent<Animator>().SetTrigger("MoveRight");
				}
			}
			if(Type == ObstacleType.SingleChar)
			{
				gameObject.GetComponent<Animator>().SetTrigger("MoveRight");
			}

			MoveObstacle();
		}
		
	}

	void OnEnable(){

	}

	void OnDestroy(){
		GameplayReferences.instance.obstaclemanager.OnGameOver.RemoveListener(onGameOver);
	}

	
	private void MoveObstacle(){
		GameplayReferences.instance.obstaclemanager.isMovingRight = true;
		if(Type == ObstacleType.MultiChar)
		{
			foreach(Transform child in transform)
			{
				child.gameObject.GetComponent<Animator>().SetBool("IsMovingLeft",false);
			}
		}
		if(Type == ObstacleType.SingleChar)
		{
			gameObject.GetComponent<Animator>().SetBool("IsMovingLeft",false);
		}
		// Targets are relative to the current position: from x 5 the legs go to 7 and back to 5,
		// but a walk restarted at 6 runs to 8.
		Vector3 targetPos = new Vector3(transform.position.x + DistanceToMove,transform.position.y,transform.position.z);
		LeanTween.move(gameObject,targetPos,MoveSpeed).setOnComplete(OnComplete);
	}

	void OnComplete(){
		GameplayReferences.instance.obstaclemanager.isMovingRight = false;
		if(Type == ObstacleType.MultiChar)
		{
			foreach(Transform child in transform)
			{
				child.gameObject.GetComponent<Animator>().SetBool("IsMovingLeft",true);
			}
		}
		if(Type == ObstacleType.SingleChar)
		{
			gameObject.GetComponent<Animator>().SetBool("IsMovingLeft",true);
		}
		Vector3 targetPos = new Vector3(transform.position.x - DistanceToMove,transform.position.y,transform.position.z);
		LeanTween.move(gameObject,targetPos,MoveSpeed).setOnComplete(MoveObstacle);
	}

	/// <summary>
	/// Clears the hit flag of each listed child and turns it to face the ball, so KickAudio treats
	/// it as hittable again.
	/// </summary>
	public void ResetChilds(){
		
		foreach(GameObject childs in childsChar)
		{
			childs.GetComponent<ObstacleHit>().isHitByBall = false;
			childs.transform.LookAt(GameplayReferences.instance.Ball);
		}
	}
	

	public void SetMyLooks()
	{
		foreach(var child in myRender)
		{
			child.materials[0].color = GameManager.instance.AwayShortColor;
			child.materials[2].color = GameManager.instance.AwayShirtColor;
			child.materials[2].mainTexture = GameManager.instance.ShirtTexture;
			child.materials[1].mainTexture = GameManager.instance.SkinTexture;
		}
		
	}
}
