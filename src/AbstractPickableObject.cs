/*
 * On a Player-tagged trigger contact, runs the subclass's pickup action, then destroys itself.
 */
using UnityEngine;

public abstract class AbstractPickableObject : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {
			PickupAction();
			Destroy(gameObject);
		}
	}

	protected abstract void PickupAction();
}
