/*
 * Keeps the camera's starting orthographic size; ZoomOut switches to zoomedOutSize and ZoomIn
 * restores the start size. Both are private, so they are reached only by messages.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {

	public float zoomedOutSize = 10f;
	private Camera myCamera;
	private float startSize;

	void Start () {
		myCamera = GetComponent<Camera>();
		startSize = myCamera.orthographicSize;
	}

	void ZoomOut () {
		myCamera.orthographicSize = zoomedOutSize;
	}

	void ZoomIn () {
		myCamera.orthographicSize = startSize;
	}
}
