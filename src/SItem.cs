using UnityEngine;

/// <summary>
/// One shop item row of the item table (ItemDataScript). Value type like GunData: copies do not
/// write back, but Purchased and Equip live in PlayerPrefs keyed by type and id, so all copies
/// read the same stored values.
/// </summary>
public struct SItem
{
	public	int		iType;
	public	int		iId;
	/// <summary>
	/// Language key of the item's name.
	/// </summary>
	public	string	strName;
	public	string	strProductID;
	public	string	strPrice;
	public	bool	bConsume;
	public	int		iPurchaseCount;
	public	float	fRate;

	string	Key
	{
		get { return "Item" + iType.ToString() + "_" + iId.ToString(); }
	}

	public	bool	Purchased
	{
		get
		{
			return 1 == EncryptedPlayerPrefs.GetInt(Key + "Purchase", 0);
		}
		set
		{
			EncryptedPlayerPrefs.SetInt(Key + "Purchase", value ? 1 : 0);
		}
	}

	public	bool	Equip
	{
		get
		{
			return 1 == PlayerPrefs.GetInt(Key + "Equip", 0);
		}
		set
		{
			PlayerPrefs.SetInt(Key + "Equip", value ? 1 : 0);
		}
	}

	/// <summary>
	/// Language key prefix of the item's description lines: Address + "1" to Address + "5"
	/// (e.g. "store_itemtext11_1_1" for type 11, id 1).
	/// </summary>
	public	string	Address
	{
		get { return "store_itemtext" + iType.ToString() + "_" + iId.ToString() + "_"; }
	}
}
