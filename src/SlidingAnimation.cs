/*
 * Loops a horizontal slide. The target moves linearly to X_axis, snaps back to targetPosition's
 * local position and starts again. The loop also restarts on each enable.
 */
using UnityEngine;

public class SlidingAnimation : MonoBehaviour
{
    public RectTransform targetObject;
    public RectTransform targetPosition;
    public float timeToAnimate;
    public float X_axis;

    Vector3 orignalPosition;
    void OnEnable()
    {
        PlayTween();
    }
    public void PlayTween()
    {
        LeanTween.moveX(targetObject, X_axis, timeToAnimate).setEase(LeanTweenType.linear).setOnComplete(onComplete);
    }

    void onComplete()
    {
        // Clears tweens on this component's own object before the snap and the next move.
        LeanTween.cancel(this.gameObject);
        targetObject.localPosition=targetPosition.localPosition;
        PlayTween();

    }

}
