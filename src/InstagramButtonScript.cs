/*
 * Dims the gem reward text and icon on an Instagram share button when the stored Instagram state
 * is 1. The check runs only once, in Start. A later state change shows up only if
 * DeactivateGemTextAndImage is called directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstagramButtonScript : MonoBehaviour
{

    public GameObject GemsText;
    public GameObject GemImage;
    public GameObject Bar;
    public int GemsValue = Constants.InstagramSharingCurrenryReward;
    [Range(0, 1)]
    public float AlphaValue = 0.5f;
    void Start()
    {

        if (PreferenceManager.GetInstagramState == 1)
        {
            DeactivateGemTextAndImage();
        }
    }

    public void DeactivateGemTextAndImage()
    {
        GemsText.GetComponent<Text>().color = new Color(0, 0, 0, AlphaValue);
        GemImage.GetComponent<Image>().color = new Color(1, 1, 1, AlphaValue);
    }
}
