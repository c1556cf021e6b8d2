/*
 * Tracks in isNoCoinsScreenActive whether this screen is enabled, setting it on enable and
 * clearing it on disable.
 */
using UnityEngine;

public class NoCoinsScreen : MonoBehaviour {

	public bool isNoCoinsScreenActive;


	void OnEnable(){
		isNoCoinsScreenActive = true;
	}

	void OnDisable(){
		isNoCoinsScreenActive = false;
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape))
		{

		}
	}
}
