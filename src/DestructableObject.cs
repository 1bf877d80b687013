/*
 * Spawns the death effect where the object is destroyed, except while the application quits, when
 * the flag set in OnApplicationQuit skips it.
 */
using UnityEngine;

public class DestructableObject : MonoBehaviour {

	public GameObject deathEffect;
	
	protected bool isShuttingDown = false;
	
	public void DisplayHit() {
		if(deathEffect) {
			Instantiate(deathEffect, transform.position, Quaternion.identity);
		}
	}
	
	void OnDestroy() {
		if(!isShuttingDown) {
			DisplayHit();
		}
	}
	
	void OnApplicationQuit() {
		isShuttingDown = true;
	}
}
