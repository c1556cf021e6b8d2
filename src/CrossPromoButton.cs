using UnityEngine;

/// <summary>
/// The close button of the full cross-promo panel. Closing raises OnAdClicked, so the characters
/// hidden while the promo showed come back, and removes the panel.
/// </summary>
public class CrossPromoButton : MonoBehaviour
{
    public delegate void CrossPromoAction();
    public static event CrossPromoAction OnAdClicked;

    public GameObject panel;

    public void onClose(bool wasClicked)
    {
        if (OnAdClicked != null)
            OnAdClicked();
        Destroy(panel);
    }
}
