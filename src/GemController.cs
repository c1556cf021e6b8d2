/*
 * Animates a picked-up gem flying to a point and credits one currency unit when it gets there.
 * Touching a Player-tagged collider shrinks the gem to zero, aims one unit above it, and calls
 * StartToMove. StartToMove plays the sound, pushes the Rigidbody with a random force and runs
 * ScaleUp. When scaling ends, StartMovingToTarget is invoked after postScaleDelay, and Update then
 * pulls the gem toward the target until it is close enough to be destroyed.
 */
using System.Collections;
using UnityEngine;

public class GemController : MonoBehaviour
{
    public Vector3 targetObjectpos;
    public float gemTravelSpeed;
    public float scaleSpeed;
    public float postScaleDelay;
    public float maxRandomForce;
    public float minRandomForce;
    public float rotationSpeed;
    public AudioClip gemClip;

    private float journeyLength;
    private float startTime;
    private bool isMovingToTarg;
    private bool isRotating;
    private bool isScaleDown;
    private Vector3 randomVec;

    private void OnEnable()
    {
    }

    public void StartToMove(Vector3 target)
    {
        ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(gemClip);
        isMovingToTarg = false;
        isRotating = true;
        isScaleDown = false;

        //apply force here
        randomVec = new Vector3(Random.Range(minRandomForce, maxRandomForce), Random.Range(0, maxRandomForce), Random.Range(minRandomForce, maxRandomForce));
        GetComponent<Rigidbody>().AddForce(randomVec);

        targetObjectpos = target;
        StartCoroutine("ScaleUp");
    }

    IEnumerator ScaleUp()
    {
        float counter = 0;
        while (counter < 1f)
        {
            // The scale grows by deltaTime/scaleSpeed each frame, so scaling takes about
            // scaleSpeed seconds, and the last step can pass 1 slightly.
            counter += 1 * Time.deltaTime / scaleSpeed;
            transform.localScale = new Vector3(counter, counter, counter);
            yield return new WaitForEndOfFrame();
        }

        isRotating = false;
        // This is a by-name Invoke, so renaming StartMovingToTarget breaks it.
        Invoke("StartMovingToTarget", postScaleDelay);
    }


    void StartMovingToTarget()
    {
        //get time
        startTime = Time.time;
        journeyLength = Vector3.Distance(transform.position, targetObjectpos);

        isMovingToTarg = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMovingToTarg)
        {
            // Lerp restarts from the current position with a growing fraction, so the gem speeds
            // up toward the target. For example, with a journey of 10 and a speed of 5,
            // distCovered passes 9 (90%) just after 1.8 s, and the gem pays 1 and is destroyed.
            float distCovered = (Time.time - startTime) * gemTravelSpeed;
            float fracJourney = distCovered / journeyLength;

            transform.position = Vector3.Lerp(transform.position, targetObjectpos, fracJourney);
            if (distCovered > (journeyLength / 100) * 90)
            {
                ReferenceManager.instance.currencyManager.AddToCurrency(1);
                Destroy(gameObject);
            }

        }
        // The gem spins every frame, before and during its flight.
        transform.Rotate(randomVec * rotationSpeed);

    }
    IEnumerator ScaleDown()
    {
        float counter = 1;
        while (counter > 0)
        {
            counter -= 1 * Time.deltaTime / scaleSpeed;
            transform.localScale = new Vector3(counter, counter, counter);
            yield return new WaitForEndOfFrame();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GetComponent<Animator>().enabled = false;
            Vector3 target = transform.position;
            target.y += 1f;
            // Starting from zero scale lets ScaleUp grow the gem from nothing.
            transform.localScale = Vector3.zero;
            StartToMove(target);
            ReferenceManager.instance.uiManager.OnEarnGem();
        }
    }
}
