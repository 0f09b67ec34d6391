using UnityEngine;

/// <summary>
/// Inventory slot that's tied to the equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get the item the equipment.
	/// </summary>

	override protected InvGameItem observedItem
	{
		// With no equipment the slot shows as empty.
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	/// <summary>
	/// Replace the equipment's item.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// With no equipment the offered item is handed back, so nothing is taken.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
