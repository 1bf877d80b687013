/*
 * On pickup, adds bonusAmount energy to the player's gravity controller.
 */
using UnityEngine;

public class PickableBattery : AbstractPickableObject {

	public float bonusAmount = 1f;

	protected override void PickupAction() {
		GameManager.Instance.gravityController.IncreaseEnergy(bonusAmount);
	}
}
