/*
 * Hides the assigned skinned mesh when UIManager reports an ad shown and shows it again on
 * CrossPromoButton's ad-click event, subscribing only while enabled.
 */
using UnityEngine;

public class AdEventReciever : MonoBehaviour {

    public SkinnedMeshRenderer mesh;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
        UIManager.OnAdShown += OnAdShown;
        CrossPromoButton.OnAdClicked += OnAdClosed;
    }

    private void OnDisable()
    {
        UIManager.OnAdShown -= OnAdShown;
        CrossPromoButton.OnAdClicked -= OnAdClosed;
    }

    void OnAdShown ()
    {
        mesh.enabled = false;
    }

    void OnAdClosed()
    {
        mesh.enabled = true;
    }
}
