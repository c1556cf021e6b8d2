/*
 * At Start, colours the keeper's shorts (material 0) and shirt (material 2) from GameManager's
 * away or own team colours, depending on isOpponent.
 */
using UnityEngine;

public class GoalKeeperHandler : MonoBehaviour
{
    private Renderer myRender;
    private Animator anim;
    public bool isOpponent = true;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        myRender = GetComponentInChildren<Renderer>();
        SetMyLooks();
    }

    public void SetMyLooks()
    {
        if (isOpponent)
        {
            myRender.materials[0].color = GameManager.instance.AwayShortColor;
            myRender.materials[2].color = GameManager.instance.AwayShirtColor;
        }
        else
        {
            myRender.materials[0].color = GameManager.instance.OwnShortColor;
            myRender.materials[2].color = GameManager.instance.OwnShirtColor;
        }
        
    }
}
