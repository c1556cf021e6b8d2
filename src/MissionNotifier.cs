/*
 * Slides the notifier in on every enable, waits Delay once that tween finishes, slides it out, and
 * then deactivates its own GameObject, so the next enable plays the whole cycle again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MissionNotifier : MonoBehaviour
{
		public LeanTweenType NotifierTweenType = LeanTweenType.linear;
		public RectTransform notifier;
		public float MoveInValue;
		public float MoveOutValue;
		public float Delay;
		public float TweenTime;
		public Text NoOfGemsText;
		public Text Description;

		void OnEnable ()
		{
				TweenInNotifier ();
		}

		public void TweenInNotifier ()
		{
				LeanTween.moveY (notifier, MoveInValue, TweenTime)
						.setEase (NotifierTweenType)
						.setOnComplete (OnComplete);
		}

		void TweenOutNotifier ()
		{
				LeanTween.moveY (notifier, MoveOutValue, TweenTime)
						.setEase (NotifierTweenType)
						.setOnComplete (Deactivate);
		}

		void Deactivate ()
		{
				gameObject.SetActive (false);
		}

		void OnComplete ()
		{
				// Invoke finds TweenOutNotifier by name, so renaming that method would silently
				// stop the slide-out.
				Invoke ("TweenOutNotifier", Delay);
		}

}
