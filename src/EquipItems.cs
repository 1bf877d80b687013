using UnityEngine;

/// <summary>
/// From a list of IDs this script can add the specified items to the Equipment component attached to the same game object.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		// A null or empty list equips nothing, but the script still removes itself.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Make sure there is the necessary Equipment component on this object
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Integer Random.Range excludes the maximum, so quality falls in 0..11.
			int itemsPerGroup = 12;

			// Equip all specified items
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(itemID, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, itemsPerGroup);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else
				{
					// Unknown IDs are skipped; the remaining IDs are still equipped.
					Debug.LogWarning("Can't resolve the item ID of " + itemID);
				}
			}
		}

		// One-shot: removing the script means the items are equipped only once.
		Destroy(this);
	}
}
