/*
 * In-game heads-up display. On enable it sets the score to zero and asks the UI manager to refresh
 * the gem count. If a game is running, it also tweens in the "Ready" text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public GoTextUi goTextScript;
    public Image fillerImage;
    public Text gemText;
    public Text ScoreText;


    void OnEnable()
    {
        SetScore(0);
        ReferenceManager.instance.uiManager.InvokeGemCallBack();
        if (GameManager.instance.isGameRunning)
        {
            goTextScript.TweenInGoText("Ready");
        }
        

    }
    public void SetScore(int score)
    {
        ScoreText.text = score.ToString();


    }

    public void OnCoinsIcon()
	{
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }

    public void UpdateGemsText()
    {


        // Works from the label's current text, for example "12" becomes "13". int.Parse throws if
        // the text is not a plain integer.
        int value = int.Parse(gemText.text);
        value++;


        gemText.text = value.ToString();

    }

}
