/*
 * Every RepeatingTime seconds after StartTime, sets the Animator's State to a random clip from 1
 * to TotalNumberOFClips, then back to 0 after 2.75 s. For example, 3 clips gives State 1, 2 or 3.
 */
using UnityEngine;

public class DisplayCharacterHandler : MonoBehaviour
{
    public float StartTime;
    public float RepeatingTime;
    public int TotalNumberOFClips;

    private Animator _charAnimator;
    int randomState;
    // Use this for initialization
    void Start()
    {
        _charAnimator = GetComponent<Animator>();
        InvokeRepeating("PlayAnimation", StartTime, RepeatingTime);
    }

    void PlayAnimation()
    {
        randomState = Random.Range(1, (TotalNumberOFClips + 1));
        _charAnimator.SetInteger("State", randomState);
        Invoke("ResetRandomState", 2.75f);
    }

    public void ResetRandomState()
    {
        randomState = 0;
        _charAnimator.SetInteger("State", randomState);
    }
}
