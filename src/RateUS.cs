using UnityEngine;

//************RATE US***************//
public class RateUS : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Constants.packageName must match the app's Google Play id, or the wrong page opens.
    /// </summary>
    public static void AskForRateUs() {

        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Constants.packageName);
    }


}
