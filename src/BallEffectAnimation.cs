/*
 * Plays an effect animation at the AI ball's position whenever the shoot event fires, and puts it
 * back on reset. OnShoot moves the animator's object under a new temporary parent placed at the
 * ball and scaled to scale, so the effect stays where the shot started while the ball moves.
 * OnReset puts it back under the ball, restores the local transform saved in OnEnable and plays
 * the idle state.
 */
using UnityEngine;

public class BallEffectAnimation : MonoBehaviour
{

    public Animator anim;
    public Transform ballAi;
    GameObject tempParent;
    public Vector3 scale;

    Vector3 startPosition;
    Quaternion localRotation;
    Vector3 localScale;

    public static BallEffectAnimation Instance;
    void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {

        Shoot.EventShoot += OnShoot;
        // Captured on every enable; OnReset writes these values back.
        startPosition = transform.localPosition;
        localScale = transform.localScale;
        localRotation = transform.localRotation;
    }
    void OnDisable()
    {
        Shoot.EventShoot -= OnShoot;

    }
    void OnShoot()
    {
        if (tempParent != null)
        {

            // Removes the parent left by an earlier shot so only one temporary parent exists at a
            // time.
            Destroy(tempParent);
        }
        tempParent = new GameObject("TempParent");
        tempParent.transform.position = ballAi.position;
        tempParent.transform.localScale = scale;
        anim.transform.parent = tempParent.transform;
        anim.Play("Fade");
    }
    public void OnReset()
    {
        anim.transform.parent = ballAi;
        transform.localPosition = startPosition;
        transform.localScale = localScale;
        transform.localRotation = localRotation;
        Destroy(tempParent);

        anim.Play("Idle");
    }


}
