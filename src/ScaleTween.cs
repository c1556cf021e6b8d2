/*
 * Scales a target up to SizeUp after delayAtStart each time this component is enabled, if
 * shouldPlayOnStart is set. With shouldResetOnDone, the target snaps to SizeDown before the tween
 * and again when it ends. With shouldDisableOnDone, the target is deactivated when it finishes.
 */
using UnityEngine;

public class ScaleTween : MonoBehaviour
{

    public GameObject target;
    public float timeToScale;
    public float delayAtStart;
    public Vector3 SizeUp;
    public Vector3 SizeDown;
    public LeanTweenType tweenType = LeanTweenType.linear;
    public bool shouldResetOnDone;
    public bool shouldPlayOnStart;
    public bool shouldDisableOnDone;
    Vector3 startPosition;

    void OnEnable()
    {
        PlayTween();
    }

    public void PlayTween()
    {
            if(shouldResetOnDone)
                target.transform.localScale = SizeDown;
            if(shouldPlayOnStart)
                StartTween();
    }

    void StartTween()
    {
        // The delay counts from the call, so each enable waits delayAtStart before scaling starts.
        LeanTween.scale(target.gameObject, SizeUp, timeToScale).setEase(tweenType).setDelay(delayAtStart).setOnComplete(onTweenDone);
    }
    void onTweenDone()
    {
        if(shouldDisableOnDone)
            target.gameObject.SetActive(false);
        if (shouldResetOnDone)
            target.transform.localScale = SizeDown;
    }

}
