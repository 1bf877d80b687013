/*
 * Turns gravity off while an object tagged Player is inside this trigger, and turns it back on
 * when that object leaves.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Player") {
			GameManager.Instance.gravityController.DisableGravity();
		}
	}
	
	void OnTriggerExit2D (Collider2D other) {
		if (other.tag == "Player") {
			GameManager.Instance.gravityController.EnableGravity();
		}
	}
}
