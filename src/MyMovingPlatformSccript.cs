/*
 * Sets a TweenPosition to move a detached platform from transform1 to transfrom2, starting after
 * offset seconds and taking speed seconds, and places it at the start point.
 */
using UnityEngine;

public class MyMovingPlatformSccript : MonoBehaviour {

	public Transform transform1;
	public Transform transfrom2;
	public TweenPosition platformTween;
	public float speed;
	public float offset;

	void Start () {

		platformTween.transform.parent = null;

		platformTween.from = transform1.position;
		platformTween.to = transfrom2.position;

		platformTween.ignoreTimeScale = false;

		platformTween.delay = offset;

		platformTween.duration = speed;

		platformTween.PlayForward();

		platformTween.transform.position = transform1.position;
	}
}
