/*
 * On click, picks a random base item from the first item database and equips it onto the assigned
 * equipment with random quality and level.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple example script that demonstrates how items can be equipped on click.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database is used, and it is indexed without a check that it exists.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int rarity = 12;
		// The upper bound is exclusive, so index runs from 0 to Count-1.
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];

		InvGameItem item = new InvGameItem(index, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, rarity);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		equipment.Equip(item);
	}
}
