/*
 * Raises the pickup event when the Player enters its trigger; its own handler, added in Start,
 * destroys the key after any earlier subscribers run.
 */
using UnityEngine;

public class DoorKey : MonoBehaviour {

	public delegate void KeyPickUpEventHandler ();
	public event KeyPickUpEventHandler KeyPickUpEvent;

	// Use this for initialization
	void Start () {
		KeyPickUpEvent += new KeyPickUpEventHandler(OnPickUpAction);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			KeyPickUpEvent();
		}
	}

	void OnPickUpAction () {
		Destroy(gameObject);

	}
}
