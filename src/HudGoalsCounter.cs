/*
 * Caches the Text component on this object at Start, for displaying a goals count.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudGoalsCounter : MonoBehaviour {

	private Text _goalsScoredCounter;
	
	void Start () {
		
		_goalsScoredCounter = GetComponent<Text>();
		
	}
	
	
	
	public void SetGoalsCounterText(int _count){
		
	}
}
