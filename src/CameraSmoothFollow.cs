/*
 * Detaches from its parent, then each frame eases its position toward a point above and behind the
 * target in the target's local space, and eases its rotation toward the target's.
 */
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 3.0f;	
	public float height = 3.0f;	
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;
	public bool lockRotation = false;
	private Vector3 wantedPosition;

	// Use this for initialization
	void Start () {
		transform.parent = null;
	}
	
	// Update is called once per frame
	void Update () {
		wantedPosition = target.TransformPoint(0, height, -distance);

		Debug.Log ("Vel = " + target.gameObject.GetComponent<Rigidbody2D> ().velocity.ToString());

		// The step is deltaTime times damping, so at 60 fps with damping 5 each frame closes about
		// 8% of the remaining gap.
		transform.position = Vector3.Lerp (transform.position, 
		                                   wantedPosition, Time.deltaTime * damping);

		transform.rotation = Quaternion.Slerp (transform.rotation, 
		                                       target.rotation, Time.deltaTime * rotationDamping);
	}
	
}
