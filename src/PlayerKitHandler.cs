/*
 * Dresses a player model in GameManager's colours and textures at Start and animates it. Idle
 * begins after a random 0 to 2 second delay, which staggers the players. While the component is
 * enabled, a goal result may start a celebration on own-team players.
 */
using UnityEngine;

public class PlayerKitHandler : MonoBehaviour {

	private Renderer myRender;
	private Animator anim;
	public Texture[] availableSkins;
	public Texture[] availableShirts;
	public bool isOpponent = true;

	void Start () {
		
		anim = GetComponentInChildren<Animator>();
		myRender = GetComponentInChildren<Renderer>();
		SetMyLooks();
		Invoke("setAnimator",Random.Range(0f,2f));



	}

	void OnEnable(){
		GoalDetermine.EventFinishShoot += OnGoalEvent;
	}
	void OnDisable(){
		GoalDetermine.EventFinishShoot -= OnGoalEvent;
	}

	public void SetMyLooks()
	{

		
		if(isOpponent)
		{
			myRender.materials[0].color = GameManager.instance.AwayShortColor;
			myRender.materials[2].color = GameManager.instance.AwayShirtColor;
		}
		else
		{
			myRender.materials[0].color = GameManager.instance.OwnShortColor;
			myRender.materials[2].color = GameManager.instance.OwnShirtColor;
		}
		myRender.materials[2].mainTexture = GameManager.instance.ShirtTexture;
		myRender.materials[1].mainTexture = GameManager.instance.SkinTexture;
	}

	
	private void setAnimator()
	{
		anim.Play("Idle");
	}

	private void setGoalAnimation(){
		
			anim.Play("GoalAnimation");
	}
	

	public void OnGoalEvent(bool isGoal , Area area){
		if(isGoal == true)
		{
			int rand = Random.Range(0,100);
			// Random.Range(0,100) gives 0 to 99 and values 21 to 99 pass, so own-team players
			// celebrate 79 times in 100, after a delay of up to a second.
			if( rand > 20 && !isOpponent)
			{
				Invoke("setGoalAnimation",Random.Range(0f,1f));
			}
		}
	}
	



	

}
