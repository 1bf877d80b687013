// Stand-in for NGUI's inventory example: item templates, game items, item databases, equipment,
// and the item slots that swap the item held on the cursor with their own.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Head, Body, Hands, Weapon, Shield }
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Ruined, Broken, Damaged, Worn, Plain, Fine, Sturdy, Superior, Masterwork, Rare, Epic, Legendary }
	public readonly int id;
	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;
	public InvGameItem(int id, InvBaseItem baseItem) { this.id = id; this.baseItem = baseItem; }
	public override string ToString() { return quality + " " + baseItem.name + " (level " + itemLevel + ")"; }
}

public class InvDatabase : MonoBehaviour
{
	public static readonly List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();
	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>An item's id is its position in the first database.</summary>
	public static InvBaseItem FindByID(int id) { return list.Count > 0 && id >= 0 && id < list[0].items.Count ? list[0].items[id] : null; }
}

public class InvEquipment : MonoBehaviour
{
	public InvGameItem[] items = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }
	public InvGameItem GetItem(InvBaseItem.Slot slot) { return items[(int)slot]; }

	/// <summary>Puts the item into the slot and gives back the one it held; an item made for
	/// another slot is handed back. Each attachment point of the slot shows the new item.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		var previous = items[(int)slot];
		items[(int)slot] = item;
		foreach (var point in GetComponentsInChildren<InvAttachmentPoint>())
			if (point.slot == slot) point.Attach(item != null ? item.baseItem.attachment : null);
		return previous;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public List<InvGameItem> items = new List<InvGameItem>();
	public InvGameItem GetItem(int slot) { return slot < items.Count ? items[slot] : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		while (items.Count <= slot) items.Add(null);
		var previous = items[slot];
		items[slot] = item;
		return previous;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mDraggedItem;
	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		if (mDraggedItem != null || observedItem != null) mDraggedItem = Replace(mDraggedItem);
	}
}
