/*
 * Shows a word such as "Ready" by scaling its rect to MoveInValue. It waits Delay seconds after
 * that tween finishes, then scales to MoveOutValue, using TweenTime and the same ease both ways.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoTextUi : MonoBehaviour
{

    public RectTransform GoRectTransform;
    public Vector2 MoveInValue;
    public Vector2 MoveOutValue;
    public float Delay;
    public float TweenTime;
    public LeanTweenType GoTweenType = LeanTweenType.linear;

    void OnEnable()
    {

    }

    public void TweenInGoText(string word)
    {
        GetComponent<Text>().text = word;
        LeanTween.scale(GoRectTransform, MoveInValue, TweenTime).setEase(GoTweenType).setOnComplete(OnComplete);
    }

    private void OnComplete()
    {
        // Invoke finds the method by its name string, so renaming TweenOutGoText would quietly
        // stop the tween-out.
        Invoke("TweenOutGoText", Delay);
    }

    public void TweenOutGoText()
    {
        LeanTween.scale(GoRectTransform, MoveOutValue, TweenTime).setEase(GoTweenType);

    }


}
