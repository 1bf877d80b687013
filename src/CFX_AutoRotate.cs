using UnityEngine;

//Script for objects, that needs to be rotated every frame
public class CFX_AutoRotate : MonoBehaviour 
{
	public Vector3 rotation;
	public Space  space = Space.Self;
	
	// Update is called once per frame
	void Update () {
		// rotation is degrees per second per axis; deltaTime keeps it frame-rate independent.
		transform.Rotate(rotation * Time.deltaTime, space);
	}
}
