/*
 * Hides the obstacle while any collider overlaps the trigger and shows it again when the last one
 * leaves. Entries and exits are counted, so several bodies can share the button.
 */
using UnityEngine;
using System.Collections;

public class OpeningButton : MonoBehaviour {

	public GameObject obstacle;

	int colCount;

	void OnTriggerEnter2D(Collider2D other) {
		colCount++;
		StartCoroutine("DisableObstacle");
	}

	void OnTriggerExit2D(Collider2D other) {
		colCount--;
		if (colCount == 0) {
			StartCoroutine("EnableObstacle");
		}
	}

	IEnumerator DisableObstacle() {
		if (obstacle.activeSelf) {	
			obstacle.SetActive(false);
		}
		yield return new WaitForSeconds(0f);
	}

	IEnumerator EnableObstacle() {
		if (!obstacle.activeSelf) {
			obstacle.SetActive(true);
		}
		yield return new WaitForSeconds(0f);
	}
	
}
