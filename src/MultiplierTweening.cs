/*
 * Shows a "+N" multiplier label at a world point's screen position and flies it to
 * PosiitionToMove. When the move completes, the coin text refreshes, the coin icon pulses and the
 * label hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplierTweening : MonoBehaviour {

	public Transform PosiitionToMove;
	public LeanTweenType TweenType = LeanTweenType.linear;
	public float TimeToMove = 1f;
	
	private Vector3 initialPosition;
	public ScaleSizeAnim coinsTweenObject;
	public Text MultiplierText;
	public Camera cam;
	// Use this for initialization
	void Start () {
		initialPosition = gameObject.transform.localPosition;
	}
	
	void OnEnable(){
		LeanTween.move(gameObject,PosiitionToMove.position,TimeToMove).setEase(TweenType).setOnComplete(Deactivate);
	}

	public void PlayTween(int multiplier,Vector3 position){
		transform.position = cam.WorldToScreenPoint(position);
		MultiplierText.text = "+"+multiplier;
		// Text and position are set before activation because OnEnable starts the tween; an
		// already active label isn't re-enabled, so no new tween starts.
		gameObject.SetActive(true);
	}

	void OnDisable(){
		gameObject.transform.localPosition = initialPosition;
	}

	void Deactivate(){
		GameplayReferences.instance.hudmanager.UpdateCoinsText();
		coinsTweenObject.playTween();
		
		gameObject.SetActive(false);
		


	}
}
