/*
 * Turns the character once at Start to face the ball, then offers calls that switch its Animator
 * straight to walking or death states by name.
 */
using UnityEngine;

public class ObstacleLookAt : MonoBehaviour {

	
	private Animator _anim;

	private Transform Target;

	void Start () {
		_anim  = gameObject.GetComponent<Animator>();
		Target = GameplayReferences.instance.Ball;
		transform.LookAt(Target);

	}

	public void PlayLeftWalkAnimation(){
		_anim.Play("Walking_Left");
	}

	public void PlayRightWalkAnimation(){
		_anim.Play("Walking_Right");
	}

	public void PlayHitAnimation(){
		_anim.Play("Dead_01");
	}
	
}
