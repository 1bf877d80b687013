/*
 * At Start, hooks each AudioSource's Play to the matching event of the My2DGravityController on
 * the same object. Start throws if that controller or any of the five sources is missing.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour {

	public AudioSource jumpSound;
	public AudioSource rotationSound;
	public AudioSource rotationFailSound;
	public AudioSource dieSound;
	public AudioSource pickupSound;

	void Start () {
		My2DGravityController controller = GetComponent<My2DGravityController>();
		controller.JumpEvent += jumpSound.Play;
		controller.RotationEvent += rotationSound.Play;
		controller.RotationFailEvent += rotationFailSound.Play;
		controller.DieEvent += dieSound.Play;
		controller.PickupEvent += pickupSound.Play;
	}
}
