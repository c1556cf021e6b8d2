/*
 * Dresses one crowd member and drives its animations. Start colours shorts and shirt from
 * GameManager's away or own team colours, picks a random shirt and skin texture, and starts Idle
 * after a random 0–2 s delay so the crowd doesn't move in step. While enabled, it hears each
 * finished shot and may play the goal animation.
 */
using UnityEngine;

public class AudienceHandler : MonoBehaviour
{
    private Renderer myRender;
    private Animator anim;
    public Texture[] availableSkins;
    public Texture[] availableShirts;
    public bool isOpponent = true;

    // Start is called before the first frame update
    private void Start()
    {
        anim = GetComponentInChildren<Animator>();
        myRender = GetComponentInChildren<Renderer>();
        SetMyLooks();
        Invoke("setAnimator", Random.Range(0f, 2f));
    }

    private void OnEnable()
    {
        GoalDetermine.EventFinishShoot += OnGoalEvent;

    }

    private void OnDisable()
    {
        GoalDetermine.EventFinishShoot -= OnGoalEvent;

    }
    public void SetMyLooks()
    {
        if (isOpponent)
        {
            // Material slots: 0 is the shorts colour, 1 the skin texture, 2 the shirt colour and
            // texture.
            myRender.materials[0].color = GameManager.instance.AwayShortColor;
            myRender.materials[2].color = GameManager.instance.AwayShirtColor;
        }
        else
        {
            myRender.materials[0].color = GameManager.instance.OwnShortColor;
            myRender.materials[2].color = GameManager.instance.OwnShirtColor;
        }
        myRender.materials[2].mainTexture = availableShirts[Random.Range(0, availableShirts.Length)];
        myRender.materials[1].mainTexture = availableSkins[Random.Range(0, availableSkins.Length)];

    }
    void setAnimator()
    {
        anim.Play("Idle");
    }
    void setGoalAnimation()
    {
        anim.Play("GoalAnimation");
    }

    public void OnGoalEvent(bool isGoal, Area area)
    {

        // Home fans cheer a goal on rolls 11–99 (89%), and away fans cheer a miss on rolls 91–99
        // (9%), each after a delay of up to 1 s.
        if (isGoal && !isOpponent)
        {
            if (Random.Range(0, 100) > 10)
            {
                Invoke("setGoalAnimation", Random.Range(0f, 1f));
            }

        }
        else if (!isGoal && isOpponent)
        {
            if (Random.Range(0, 100) > 90)
            {
                Invoke("setGoalAnimation", Random.Range(0f, 1f));
            }
        }
    }
}
