/*
 * Configurable UI scale tween. On enable it can bind to its own rect, snap to scaleVectorDown,
 * start scaling up to scaleVectorUp and reset the image alpha to full. When a tween ends,
 * onComplete can scale back down and chain into playTween for a pulse loop, disable or destroy the
 * object, or reset the scale after delayForReset. isRunning gates each new tween, so stopTween
 * ends the loop and startTween resumes it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScaleSizeAnim : MonoBehaviour
{

    public RectTransform targetTransform;
    public bool isAttachedWithTarget;
    public Vector3 scaleVectorUp;
    public Vector3 scaleVectorDown;
    public float timeToScale=0.5f;
    public bool shouldRepeat;
    public LeanTweenType tweenType=LeanTweenType.linear;
    public bool playOnPause;
    private Vector3 orignalScale;
    public bool shouldDisable;
	public bool playOnActive=true;
    public bool shoulDestroy;
	public bool isRunning=true;
    public bool shouldChangeAPlha;
    public Image sprite;
    private Color newColor;
	public float delayForReset;
    public bool ResetScaleOnDone;
    public bool ResetScaleOnStart;
 public bool playOnstart=true;
 public Color gameIntroColor;
 

    void Start()
    {
    }

    void OnEnable()
    {

        if (isAttachedWithTarget)
        {
            // Replaces any assigned target with this object's own rect, so the tween runs on
            // itself.
            targetTransform = this.GetComponent<RectTransform>();

        }
        if (ResetScaleOnStart)
        {
            transform.localScale = scaleVectorDown;
        }
        if(playOnstart)
        playTween();
     
        if (shouldChangeAPlha)
        {
            // Starts from the image's current color with alpha forced to 1; FixedUpdate then
            // lowers alpha from this stored copy.
            newColor = sprite.color;
            newColor.a =  1;
            sprite.color = newColor;
        }
    }


    public void playTween()
    {



		if(isRunning)
		{
		// When playOnPause is true, setUseEstimatedTime lets the tween advance even while the time
		// scale is zero.
		LeanTween.scale(targetTransform,scaleVectorUp,timeToScale).setOnComplete(onComplete).setUseEstimatedTime(playOnPause).setEase(tweenType);
    }
    }
    void onComplete()
    {
        if (shouldRepeat && isRunning)
        {
                // The scale-down chains back into playTween, which scales up again, so the pulse
                // repeats until isRunning turns false; this step uses the default ease.
                LeanTween.scale(targetTransform, scaleVectorDown, timeToScale).setOnComplete(playTween).setUseEstimatedTime(playOnPause);
        }
		if(shouldDisable)
		{
            Invoke("Disable", delayForReset);
		}
        if (shoulDestroy)
        {
            Destroy(gameObject);
        }
        if (ResetScaleOnDone)
        {
            // Both the disable and the scale reset wait delayForReset seconds after the tween
            // ends.
            Invoke("ResetScale", delayForReset);

        }
    }
    void ResetScale()
    {
        transform.localScale = scaleVectorDown;
    }
    
    void Disable()
    {
        gameObject.SetActive(false);
    }
    void FixedUpdate()
    {
        if (shouldChangeAPlha)
        {
            if (sprite.color.a > 0)
            {
                // At Unity's default 0.02 s fixed step, alpha drops from 1 past 0 in 15 steps of
                // 0.07, about 0.3 seconds.
                newColor.a -=  0.07f;
                sprite.color = newColor;
            }
        }

    }
    public void stopTween()
    {
        isRunning = false;
        // Cancels every tween on the target's object, including a pending scale-down, before
        // snapping to scaleVectorDown.
        LeanTween.cancel(targetTransform.gameObject);
		transform.localScale=scaleVectorDown;
    }
    public void startTween() {

        isRunning = true;
        // Sets isRunning before playTween, because playTween does nothing while it is false.
        playTween();
    }

    IEnumerator alphaRoutine()
    {

        float timeToGo = timeToScale;
        while (timeToGo > 0f)
        {
            yield return new WaitForSeconds(0.1f);
            timeToGo -= Time.deltaTime;
            newColor.a -= 0.1f;
            sprite.color = newColor;
        }

    }

}
