/*
 * Any trigger contact tagged Player makes the gravity controller hit and push the player.
 */
using UnityEngine;

public class Spikes : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {
			GameManager.Instance.gravityController.HitAndPushPlayer();
		}
	}
}
