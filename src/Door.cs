/*
 * Subscribes to its key's pickup event, then destroys the closed door and enables the collider on
 * the opened-door effect.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	public DoorKey key;
	public GameObject closedDoor;
	public GameObject openedDoorEffect;

	// Use this for initialization
	void Start () {
		key.KeyPickUpEvent += new DoorKey.KeyPickUpEventHandler(OpenTheDoor);
	}

	void OpenTheDoor () {
		Destroy (closedDoor);
		openedDoorEffect.GetComponent<Collider2D> ().enabled = true;
	}
}
