/*
 * Hits the player through GameManager when a Player-tagged trigger contact begins, then destroys
 * itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {
			OnBulletHit();
			Destroy(gameObject);
		}
	}

	protected virtual void OnBulletHit ()
	{
		GameManager.Instance.gravityController.HitPlayer();
	}
}
