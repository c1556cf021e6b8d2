using UnityEngine;

public class PositionInTwoD : MonoBehaviour {

    public Camera cam;
    public Transform ball;
	// Use this for initialization
	void Start () {

        // Placement is done once in Start. Later movement of the ball or camera does not move this
        // object.
        transform.position = cam.WorldToScreenPoint(ball.position);

    }

    
	// Update is called once per frame
	void Update () {
     
    }
}
