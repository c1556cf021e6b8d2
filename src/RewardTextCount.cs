using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Only holds references for other scripts; its own Start and Update do nothing.
/// </summary>
public class RewardTextCount : MonoBehaviour {
    public DisableObject Parent;
    public Text _text;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
