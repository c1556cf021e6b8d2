/*
 * Inspector settings for a hand tween: its easing curve and its duration in seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;



public class HandTaps : MonoBehaviour 
{
    public LeanTweenType handTweenType = LeanTweenType.linear;
		public float handTweenTime = 0.5f;
}
