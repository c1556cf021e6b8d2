using UnityEngine;

/// <summary>
/// Plays one result animation 1.5 seconds after the screen asks, cancelling any pending other
/// result.
/// </summary>
public class LooseScreenCharacterAnimationsHandler : MonoBehaviour {

	private Animator _charAnimator;
	
	
	void Awake () {
		_charAnimator = GetComponent<Animator>();
	}

	void OnEnable () {
		
	}
	
	public void InvokeWinAnimation(){
		CancelInvoke("PlayDrawAnimation");
		CancelInvoke("PlayLoseAnimation");

		Invoke("PlayWinAnimation",1.5f);
	}

	public void InvokeDrawAnimation(){
		CancelInvoke("PlayWinAnimation");
		CancelInvoke("PlayLoseAnimation");
	
		Invoke("PlayDrawAnimation",1.5f);
	}

	public void InvokeLoseAnimation(){
		CancelInvoke("PlayWinAnimation");
		CancelInvoke("PlayDrawAnimation");
		Invoke("PlayLoseAnimation",1.5f);
	}

	

	private void PlayWinAnimation(){
		_charAnimator.SetTrigger("Win");
	}
	private void PlayDrawAnimation(){
		_charAnimator.SetTrigger("Robot");
	}
	private void PlayLoseAnimation(){
		_charAnimator.SetTrigger("Lose");
	}
	
}
