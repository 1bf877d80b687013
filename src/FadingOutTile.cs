/*
 * On the first collision with the Player, fades the sprite's HSV alpha from 1 toward 0 over half a
 * second, then destroys the tile.
 */
using UnityEngine;
using System.Collections;

public class FadingOutTile : MonoBehaviour {

	SpriteRenderer mySpriteRenderer;
	EasySprite_HSV myHSV;
	private bool isActivated = false;
	private float fadingTime = 0.5f;

	// Use this for initialization
	void Start () {
		mySpriteRenderer = GetComponent<SpriteRenderer> ();
		myHSV = GetComponent<EasySprite_HSV> ();
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		// isActivated stops later collisions from starting a second fade.
		if (isActivated == false && other.gameObject.tag == "Player") {
			isActivated = true;
			StartCoroutine (StartFadingOutCoroutine ());
		}
	}

	IEnumerator StartFadingOutCoroutine () {
		float passedTime = 0.0f;
		while (passedTime < fadingTime) {
			passedTime += Time.deltaTime;
			// Alpha falls linearly, so after 0.25 s it is 1 - 0.25/0.5 = 0.5; the last step can
			// push it slightly below zero.
			myHSV._Alpha = 1 - passedTime / fadingTime;
			yield return new WaitForSeconds(0.0f);
		}
		Destroy (gameObject);
	}
}
