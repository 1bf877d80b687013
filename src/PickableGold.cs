using UnityEngine;

public class PickableGold : AbstractPickableObject {

	/// <summary>
	/// Counts the pill, updates the pills GUI and puts on the next camera filter.
	/// </summary>
	protected override void PickupAction() {
		GameManager.Instance.goldAmount++;
		GameManager.Instance.PillPickupGUIAction();
		GameManager.Instance.ChangeFilter();
	}
}
