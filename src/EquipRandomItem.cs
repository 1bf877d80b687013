using UnityEngine;

/// <summary>
/// Add this script to a UI button and attach an Equipment script to its 'equipment' variable.
/// The button's OnClick() event will then equip its attached Equipment with a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Integer Random.Range excludes the maximum, so quality falls in 0..11.
		const int itemsPerGroup = 12;

		// Pick a random item from the first database
		var items = InvDatabase.list[0].items;
		// Without this guard, Random.Range(0, 0) returns 0 and would index an empty list.
		if (items.Count == 0) return;

		int objectID = Random.Range(0, items.Count);
		var baseItem = items[objectID];
		// The item's position in the first database's list serves as its ID.
		var item = new InvGameItem(objectID, baseItem);

		// For the sake of this tutorial let's use a random quality for this item
		item.quality = (InvGameItem.Quality)Random.Range(0, itemsPerGroup);

		// Let's also pick a random level for it based on the item's min-max range
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Finally -- equip the item
		equipment.Equip(item);
	}
}
