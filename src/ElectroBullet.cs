/*
 * A bullet whose hit makes the shared gravity controller fall down.
 */
using UnityEngine;

public class ElectroBullet : Bullet {

	protected override void OnBulletHit ()
	{
		GameManager.Instance.gravityController.FallDown ();
	}
}
