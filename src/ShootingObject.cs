/*
 * Fires bullets without end, starting after startDelay and then every shootingSpeed seconds. It
 * plays the attached AudioSource on each shot, and each bullet is destroyed 5 seconds after it
 * spawns.
 */
using UnityEngine;
using System.Collections;

public class ShootingObject : MonoBehaviour
{
	public GameObject bullet;
	public float shootingSpeed = 1f;
	public float bulletSpeed = 10f;
	public float startDelay;

	public Transform shootingStartTransform;
	public Transform shootindDirectionTransform;

	private Animator animator;

	void Start()
	{
		StartCoroutine(ShootingCycle());
	}

	IEnumerator ShootingCycle()
	{
		yield return new WaitForSeconds(startDelay);
		while (true) {
			GameObject newBullet = Instantiate(bullet, shootingStartTransform.position, Quaternion.identity) as GameObject;
			// The velocity is the unit vector from the start point toward the direction point,
			// times bulletSpeed. For example, a start of (0,0), a target of (3,4) and a speed of
			// 10 give a velocity of (6,8).
			newBullet.GetComponent<Rigidbody2D>().velocity = Vector3.Normalize(shootindDirectionTransform.position - shootingStartTransform.position) * bulletSpeed;
			GetComponent<AudioSource>().Play();
			Destroy(newBullet, 5f);
			yield return new WaitForSeconds(shootingSpeed);
		}
	}
}
