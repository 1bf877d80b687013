/*
 * Each frame moves the camera halfway toward a point 10 units back on z and one unit along the
 * player's up, and copies the player's rotation.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform playerTransform;
	public Transform thisTransform;
	private Vector3 offset;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
		offset = new Vector3(0, 0, 10);
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.position = Vector3.Lerp (thisTransform.position, playerTransform.position - offset 
		                                       + playerTransform.up, 0.5f);
		thisTransform.rotation = playerTransform.rotation;

	}
}
