// Stand-in for the NGUI inventory example (InvBaseItem, InvGameItem, InvEquipment, InvDatabase, UIItemSlot)
// and NGUITools.RandomRange: item look-up by id and equipping into slots, as NGUI's example does it; a
// slot shows the name of its item as its text.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Body,
		Shoulders,
		Bracers,
		Boots,
		Trinket,
		_LastDoNotUse,
	}

	// Item id within its database (the low 16 bits of a full id).
	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

[System.Serializable]
public class InvGameItem
{
	public enum Quality
	{
		Broken,
		Cursed,
		Damaged,
		Worn,
		Sturdy,
		Polished,
		Improved,
		Crafted,
		Superior,
		Enchanted,
		Epic,
		Legendary,
		_LastDoNotUse,
	}

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	int mBaseItemID = 0;
	InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi)
	{
		mBaseItemID = id;
		mBaseItem = bi;
	}

	public InvBaseItem baseItem
	{
		get
		{
			if (mBaseItem == null) mBaseItem = InvDatabase.FindByID(mBaseItemID);
			return mBaseItem;
		}
	}
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems;

	// Puts the item into the slot its base item names; returns the item it replaced.
	public InvGameItem Equip(InvGameItem item)
	{
		if (item != null)
		{
			InvBaseItem baseItem = item.baseItem;
			if (baseItem != null) return Replace(baseItem.slot, item);
			Debug.LogWarning("Can't resolve the item's base item");
		}
		return item;
	}

	// Puts the item (or nothing) into the slot and returns the previous one. An item made for another
	// slot, or any item for Slot.None, is handed back unchanged.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem baseItem = (item != null) ? item.baseItem : null;

		if (slot == InvBaseItem.Slot.None) return item;
		if (baseItem != null && baseItem.slot != slot) return item;

		if (mItems == null) mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];

		InvGameItem prev = mItems[(int)slot - 1];
		mItems[(int)slot - 1] = item;
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		if (slot != InvBaseItem.Slot.None && mItems != null)
		{
			int index = (int)slot - 1;
			if (index < mItems.Length) return mItems[index];
		}
		return null;
	}
}

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> s_listDatabase = new List<InvDatabase>();

	// Every enabled database.
	public static List<InvDatabase> list { get { return s_listDatabase; } }

	// The high 16 bits of a full item id.
	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable()
	{
		if (!s_listDatabase.Contains(this)) s_listDatabase.Add(this);
	}

	void OnDisable()
	{
		s_listDatabase.Remove(this);
	}

	// A full id is (databaseID << 16) | id16.
	public static InvBaseItem FindByID(int id)
	{
		int dbID = (id >> 16);
		int itemID = (id & 0xFFFF);

		foreach (InvDatabase db in s_listDatabase)
		{
			if (db.databaseID != dbID) continue;
			foreach (InvBaseItem item in db.items)
				if (item.id16 == itemID) return item;
		}
		return null;
	}
}

// Base of the inventory slots: a slot shows one item and swaps it for another.
public abstract class UIItemSlot : MonoBehaviour
{
	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	// The slot's label shows the name of the item in the slot, or nothing.
	void Update()
	{
		InvGameItem item = observedItem;
		GetComponent<TextMesh>().text = item != null ? item.baseItem.name : string.Empty;
	}
}

public static class NGUITools
{
	// Random integer from min to max, both included.
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}
}
