using UnityEngine;

/// <summary>
/// Plays one result animation 1.5 seconds after the screen asks, cancelling any pending other
/// result. The Animator is looked up when the animation plays: the screen may not have been shown
/// (and woken) yet.
/// </summary>
public class LooseScreenCharacterAnimationsHandler : MonoBehaviour {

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
		GetComponent<Animator>().SetTrigger("Win");
	}
	private void PlayDrawAnimation(){
		GetComponent<Animator>().SetTrigger("Robot");
	}
	private void PlayLoseAnimation(){
		GetComponent<Animator>().SetTrigger("Lose");
	}
	
}
