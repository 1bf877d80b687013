/*
 * Saves IsEveryplayEnabled as 1 or 0 and plays the message's alpha tween in reverse; ShowEPMessage
 * plays that tween forward.
 */
using UnityEngine;

public class EveryplayEnabler : MonoBehaviour {

	public GameObject everyplayMessage;
	
	public void EnableEP () {
		PlayerPrefs.SetInt("IsEveryplayEnabled", 1);
		everyplayMessage.GetComponent<TweenAlpha> ().PlayReverse();
	}
	
	public void DisableEP () {
		PlayerPrefs.SetInt("IsEveryplayEnabled", 0);
		everyplayMessage.GetComponent<TweenAlpha> ().PlayReverse ();
	}

	public void ShowEPMessage () {
		everyplayMessage.GetComponent<TweenAlpha> ().PlayForward ();
	}
}
