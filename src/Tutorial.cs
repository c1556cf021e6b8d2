/*
 * Runs the first-play tutorial while the tutorial state is 0. Three seconds after Start, a hand
 * sweeps to FirstHandTarget while a fill image grows with it, repeating every second until the
 * first shot. A goal then brings a second loop, two seconds later, along a Bezier path with
 * another fill image. A shot after both stages sets the tutorial state to 1 and hides the tutorial
 * through the UI manager.
 */
using UnityEngine;
using UnityEngine.UI;


public class Tutorial : MonoBehaviour 
{
    public GameObject shootImage;

    public GameObject Hand;
    public Image straightFilcker;
    public Image curveFlicker;
    public Transform FirstHandTarget;
    public Transform SecondHandTarget1;
    public Transform SecondHandTarget2;
    public Transform SecondHandTarget3;
    public Transform SecondHandTarget4;
    public float time;
    public LeanTweenType tweenType;

    private Vector3 startPosition;
    private LTBezierPath ltPath;
    private bool isFirstDone = false;
    private bool isSecondDone = false;
    
		
    void Start()
    {
        // Four points make one cubic Bezier segment, the form LeanTween's path expects.
        ltPath = new LTBezierPath(new Vector3[]{SecondHandTarget1.position,SecondHandTarget2.position,SecondHandTarget3.position,SecondHandTarget4.position});
        startPosition = Hand.transform.position;

        if (PreferenceManager.GetTutorialState == 0)
        {
            Invoke("EnableFirstHand", 3);
            shootImage.SetActive(false);
        }
       
    }

    void OnEnable()
    {
        Shoot.EventShoot += OnShoot;
        GoalDetermine.EventFinishShoot +=OnGoalEvent;

    }
    void OnDisable(){
        Shoot.EventShoot -= OnShoot;
        GoalDetermine.EventFinishShoot -=OnGoalEvent;
    }

    void EnableFirstHand()
    {
        // Guards the pending one-second Invoke from OnReached, so the loop stops after the first
        // shot.
        if (isFirstDone)
        {
            return;
        }
        straightFilcker.fillAmount = 0;
        straightFilcker.gameObject.SetActive(true);

        Hand.transform.position = startPosition;
        Hand.SetActive(true);
        shootImage.SetActive(true);
        LeanTween.move(Hand, FirstHandTarget.position, time).setOnComplete(OnReached).setEase(tweenType).setOnUpdate(TweenMoved);

    }

    void OnReached()
    {
        if (isFirstDone)
        {
            return;
        }
        Invoke("EnableFirstHand", 1);
    }

    void TweenMoved(float value)
    {
        if (isFirstDone)
        {
            return;
        }
        straightFilcker.fillAmount = value;
    }

    void OnShoot()
    {
        // Every shot cancels the hand tween, which skips its completion callback, and hides the
        // hints; the second stage returns only when a later goal schedules it again.
        LeanTween.cancel(Hand);
        straightFilcker.gameObject.SetActive(false);
        curveFlicker.gameObject.SetActive(false);
        Hand.SetActive(false);
        Hand.transform.position = startPosition;
        
        
                         // The first shot only completes stage one; a later shot ends the tutorial
                         // once a goal has set isSecondDone.
                         if (!isFirstDone)
                         {
                             isFirstDone = true;
                         }else if (isSecondDone && isFirstDone) {
                                 PreferenceManager.GetTutorialState = 1;
                                 ReferenceManager.instance.uiManager.DisableTutorial();

                             }
        

    }

    public void OnGoalEvent(bool isGoal , Area area){
        // The state check keeps goals scored after completion from scheduling the second hand.
        if(isGoal == true && PreferenceManager.GetTutorialState == 0)
        { 
            isSecondDone = true;
           Invoke("EnableSecondHand",2);
            
        }
    }
    void EnableSecondHand()
    {
		
		// Stops a scheduled second hand once the tutorial has been completed.
		if(PreferenceManager.GetTutorialState == 1)
		{
			return;
		}

		curveFlicker.gameObject.SetActive(true);
        curveFlicker.fillAmount = 0;
        
        Hand.transform.position = startPosition;
        Hand.SetActive(true);

            LeanTween.move(Hand, ltPath, time).setOnComplete(OnSecondReached).setEase(tweenType).setOnUpdate(TweenSecondMoved).setOrientToPath(false);
		

    }

    void OnSecondReached()
    {
        if (PreferenceManager.GetTutorialState == 1)
        {
            return;
        }
        Invoke("EnableSecondHand", 1);
    }

    void TweenSecondMoved(float value)
    {
        if (PreferenceManager.GetTutorialState == 1)
        {
            return;
        }
        curveFlicker.fillAmount = value;
    }
}
