/*
 * Loads gun definitions and encyclopedia text from two XML text assets when the lazily created
 * singleton is first read, then serves lookups over them. LoadGun builds a boxed GunData for every
 * Gun element. A second pass counts purchased guns per tier and collects guns with a positive
 * clear reward into the play list. LoadGunWiki maps each gun name to thirteen text fields. GunData
 * keeps static stats from the XML, while its purchase flag, kill total and unlock-view value live
 * in player prefs keyed by gun name, so every copy of a gun reads the same saved state; levels
 * come from comparing the kill total with per-level kill thresholds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class GunManager 
{
	/// <summary>
	/// Sets the name that GetGunData uses for an empty argument, then parses both XML assets; this
	/// runs on the first read of instance.
	/// </summary>
	private GunManager()
	{
		GunName = "M1911";
		Init(); 
	}
	static GunManager		s_Instance	=	null;

	public	string			GunName;
	/// <summary>
	/// Every gun from the XML in file order; index 0 is the fallback that GetGunData and
	/// GetCashGunData return when nothing matches.
	/// </summary>
	ArrayList				m_arrGunData;
	/// <summary>
	/// Subset of m_arrGunData whose ClearGp is greater than zero.
	/// </summary>
	ArrayList				m_arrPlayGunData;
	/// <summary>
	/// Number of text fields kept per wiki entry; LoadGunWiki fills slots 0 to 12 by tag.
	/// </summary>
	private const int		MAX_TEXT = 13;
	/// <summary>
	/// Wiki text arrays keyed by the Name tag of each entry.
	/// </summary>
	Dictionary<string, string[]>	m_arrWiki;
	/// <summary>
	/// Purchased-gun tally indexed by GunData.iTier, so tiers must fall in 0..5.
	/// </summary>
	int[]					m_arrGunPurchaseCount;

	public static GunManager instance
	{
		get 
		{
			if (null == s_Instance) 
			{ 
				s_Instance = new GunManager(); 
			}
			return s_Instance;
		}	
	}

	/// <summary>
	/// The collections must exist before LoadGun and LoadGunWiki fill them; tallies start at zero
	/// because LoadGun only increments them.
	/// </summary>
	void Init()
	{
		m_arrGunData = new ArrayList();
		m_arrPlayGunData = new ArrayList();
		m_arrWiki = new Dictionary<string, string[]>();

		m_arrGunPurchaseCount = new int[6];
		for (int i = 0; i < m_arrGunPurchaseCount.Length; i++)
		{
			m_arrGunPurchaseCount[i] = 0;
		}
		LoadGun();
		LoadGunWiki();
	}

	/// <summary>
	/// A field whose tag is missing stays null, and a repeated tag overwrites the earlier value.
	/// Dictionary.Add throws ArgumentException if two entries share a Name.
	/// </summary>
	void LoadGunWiki()
	{
		TextAsset file;
		file = (TextAsset)Resources.Load("Scripts/GunWiki"); 
		string xmlBuffer = file.text;

		TinyXmlReader xml = new TinyXmlReader(xmlBuffer);	
		while (xml.Read())
		{
			if (xml.tagName == "GunWiki" && xml.isOpeningTag == true)
			{
				string strName = string.Empty;
				
				// A fresh array per entry is needed because the dictionary stores this reference.
				string[] arrtStrData = new string[MAX_TEXT];
				
				while (xml.Read("GunWiki"))
				{
					if (xml.tagName == "Name" && xml.isOpeningTag == true)
					{
						strName = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Type" && xml.isOpeningTag == true)
					{
						 arrtStrData[0] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Placeoforigin" && xml.isOpeningTag == true)
					{
						arrtStrData[1] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Inservice" && xml.isOpeningTag == true)
					{
						arrtStrData[2] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Manufacturer" && xml.isOpeningTag == true)
					{
						arrtStrData[3] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Weight" && xml.isOpeningTag == true)
					{
						arrtStrData[4] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Length" && xml.isOpeningTag == true)
					{
						arrtStrData[5] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Barrellength" && xml.isOpeningTag == true)
					{
						arrtStrData[6] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "action" && xml.isOpeningTag == true)
					{
						arrtStrData[7] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Caliber" && xml.isOpeningTag == true)
					{
						arrtStrData[8] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Rateoffire" && xml.isOpeningTag == true)
					{
						arrtStrData[9] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Effectiverange" && xml.isOpeningTag == true)
					{
						arrtStrData[10] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Feedsystem" && xml.isOpeningTag == true)
					{
						arrtStrData[11] = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "Information" && xml.isOpeningTag == true)
					{
						arrtStrData[12] = System.Convert.ToString(xml.content);
					}
				}
				m_arrWiki.Add(strName, arrtStrData);
			}
		}
	}

	/// <summary>
	/// Tag matching is case-sensitive. The bare "Lv" tag is the difficulty, while "Lv1", "Lv2" and
	/// so on are kill thresholds.
	/// </summary>
	void LoadGun()
	{
		TextAsset file;
		file = (TextAsset)Resources.Load("Scripts/Gun"); 
		string xmlBuffer = file.text;

        TinyXmlReader xml = new TinyXmlReader(xmlBuffer);

        while (xml.Read())
        {
            if (xml.tagName == "Gun" && xml.isOpeningTag == true)
			{
                GunData gunData = new GunData();
                gunData.arrLeveData = new ArrayList();

                // strLv holds the next expected threshold tag, and a threshold is taken only when
                // it matches. Lv1, Lv2, ... must therefore appear in ascending order with no gaps,
                // and arrLeveData index n holds the Lv(n+1) value.
                int iLv = 1;
                string strLv = "Lv";
                strLv += iLv.ToString();
				while (xml.Read("Gun"))
				{
					// GunData Save
					if (xml.tagName == "id" && xml.isOpeningTag == true)
					{
                        gunData.iId = System.Convert.ToInt32(xml.content);
					}
					if (xml.tagName == "name" && xml.isOpeningTag == true)
					{
                        gunData.strName = System.Convert.ToString(xml.content);
					}
					if (xml.tagName == "mp" && xml.isOpeningTag == true)
					{
                        gunData.iMp = System.Convert.ToInt32(xml.content);
					}
                    if (xml.tagName == "ClearGp" && xml.isOpeningTag == true)
                    {
                        gunData.iClearGp = System.Convert.ToInt32(xml.content);
                    }
                    if (xml.tagName == "Lv" && xml.isOpeningTag == true)
					{
                        gunData.iDifficulty = System.Convert.ToInt32(xml.content);
                    }
					if (xml.tagName == "damage" && xml.isOpeningTag == true)
					{
                        // Floats parse with the invariant culture, so a "." decimal separator
                        // works under any device locale; Convert.ToInt32 throws FormatException on
                        // non-numeric text.
                        gunData.fDamage = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
					}
                    if (xml.tagName == "bullet" && xml.isOpeningTag == true)
                    {
                        gunData.iBullet = System.Convert.ToInt32(xml.content);
                    }
                    if (xml.tagName == "TotalBullet" && xml.isOpeningTag == true)
                    {
                        gunData.iTotalBullet = System.Convert.ToInt32(xml.content);
                    }
					if (xml.tagName == "shootingspeed" && xml.isOpeningTag == true)
					{
                        gunData.Speed  = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
					}
					if (xml.tagName == "duration" && xml.isOpeningTag == true)
					{
                        gunData.fDuration = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
					}
                    if (xml.tagName == "UpgradeDamage" && xml.isOpeningTag == true)
                    {
                        gunData.fUpgradeDamage = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    if (xml.tagName == "UpgradeBullet" && xml.isOpeningTag == true)
                    {
                        gunData.iUpgradeBullet = System.Convert.ToInt32(xml.content);
                    }
                    if (xml.tagName == "UpgradeSpeed" && xml.isOpeningTag == true)
                    {
                        gunData.fUpgradeShootingSpeed = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    if (xml.tagName == "UpgradeDuration" && xml.isOpeningTag == true)
                    {
                        gunData.fUpgradeDuration = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    if (xml.tagName == "UpgradeTotalBullet" && xml.isOpeningTag == true)
                    {
                        gunData.iUpgradeTotalBullet = System.Convert.ToInt32(xml.content);
                    }
                    if (xml.tagName == "MaxLevel" && xml.isOpeningTag == true)
					{
                        gunData.iMaxLevel = System.Convert.ToInt32(xml.content);
					}
					if (xml.tagName == "Tier" && xml.isOpeningTag == true)
					{
                        gunData.iTier = System.Convert.ToInt32(xml.content);
					}
					if (xml.tagName == "Open" && xml.isOpeningTag == true)
					{
                        gunData.iCreateOpen = System.Convert.ToInt32(xml.content);
					}
					if (xml.tagName == "ItemNumber" && xml.isOpeningTag == true)
					{
                        gunData.iItemNumber = System.Convert.ToInt32(xml.content);
					}
					if (xml.tagName == "GunUnlock" && xml.isOpeningTag == true)
					{
                        gunData.iStageUnlock = System.Convert.ToInt32(xml.content);
					}
                    if (xml.tagName == "CashPrice" && xml.isOpeningTag == true)
                    {
                        gunData.fCashPrice = (float)System.Convert.ToDouble(xml.content, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    if (xml.tagName == strLv && xml.isOpeningTag == true)
					{
                        iLv++;
                        strLv = "Lv";
                        strLv += iLv.ToString();
                        int iKill = System.Convert.ToInt32(xml.content);
                        gunData.arrLeveData.Add(iKill);
					}
					// GunData Save
				}
                // Guns flagged Open are marked purchased at load. The setter writes the flag only
                // once, so the starting-level kill total and the all-guns check happen only on the
                // first load that sees the gun unpurchased.
                if (1 == gunData.iCreateOpen)
                {
                    gunData.Purchase = true;
                }
                // Reloads the kill total, since the purchase setter may have just saved a new one.
                gunData.LoadKill();
                // ArrayList boxes the struct, so this stored copy is what later lookups unbox.
                m_arrGunData.Add(gunData);
            }
		}

        // Second pass over the full list. It adds each purchased gun to its tier's tally, where an
        // iTier outside 0..5 throws IndexOutOfRangeException, and collects guns with a positive
        // ClearGp.
        for (int i = 0; i < m_arrGunData.Count; i++)
        {
            GunData gunData = (GunData)m_arrGunData[i];
            if (gunData.Purchase == true)
            {
                m_arrGunPurchaseCount[gunData.iTier]++;
            }
            if (0 < gunData.iClearGp)
            {
                m_arrPlayGunData.Add(gunData);
            }
        }
	}

	/// <summary>
	/// Sums mastered guns over sets 1..6; GetGunMaxLevel compares its set number with Tier + 1, so
	/// tiers 0..5 are all counted.
	/// </summary>
	public int GetGunMasterCount()
	{
		int iGunMaster = 0;
		for (int iSet = 1; iSet <= 6; iSet++)
		{
			iGunMaster += GetGunMaxLevel(iSet);
		}
		// Also stores the total in GameSetting before returning it.
		GameSetting.instance.GunMaster = iGunMaster;
		return GameSetting.instance.GunMaster;
	}

	/// <summary>
	/// An empty name means the current GunName, and an unknown name falls back to the first gun. An
	/// empty list makes the fallback throw ArgumentOutOfRangeException.
	/// </summary>
	public	GunData		GetGunData(string strGun = "")
	{
		if (string.Empty == strGun)
		{
			strGun = GunName;
		}

		foreach (GunData gunData in m_arrGunData)
		{
			if (gunData.strName == strGun)
			{
				return gunData;
			}
		}

		return (GunData)m_arrGunData[0];
	}

	/// <summary>
	/// Collects guns unlocked by the current stage. Outside stage 30 the tier is Set - 1, and at
	/// stage 30 it is Set itself, matching UnlockStage. Example: Set 2 and Stage 10 select tier 1
	/// with unlock stage 10, while Set 2 and Stage 30 select tier 2 with unlock stage 30.
	/// </summary>
	public	ArrayList	GetGunUnlockData()
	{
		int iTier = GameManager.instance.Set;
		if (GameManager.instance.Stage != 30)
		{
			iTier = iTier - 1;
		}
		int iStage = GameManager.instance.Stage;
		ArrayList arr = new ArrayList();
		foreach (GunData gunData in m_arrGunData)
		{
			if (gunData.iTier == iTier &&
				gunData.iStageUnlock == iStage)
			{
				arr.Add(gunData);
			}
		}
		return arr;
	}

	/// <summary>
	/// Finds the gun tied to a cash item number, falling back to the first gun when none matches.
	/// </summary>
	public GunData		GetCashGunData(int iCashNum)
	{
		foreach (GunData gunData in m_arrGunData)
		{
			if (gunData.iItemNumber == iCashNum)
			{
				return gunData;
			}
		}
		return (GunData)m_arrGunData[0];
	}

	/// <summary>
	/// Returns the live list, so changes made by callers change the manager's data.
	/// </summary>
	public	ArrayList	AllGunData
	{
		get
		{
			return m_arrGunData;
		}
	}



	public	ArrayList	AllPlayGunData
	{
		get
		{
			return m_arrPlayGunData;
		}
	}

	/// <summary>
	/// Counts guns whose tier equals iSet - 1 and that have reached iMaxLevel, or at least iLevel
	/// when one is given. Example: iSet 1 checks tier 0 guns. LoadKill runs on the unboxed copy so
	/// that Level reads the saved kill total.
	/// </summary>
	public	int			GetGunMaxLevel(int iSet, int iLevel = -1)
    {
        int iCount = 0;
        foreach (GunData gunData in m_arrGunData)
        {
            if (iSet == (gunData.iTier + 1))
            {
                gunData.LoadKill();
                if (-1 == iLevel)
                {
                    if (gunData.iMaxLevel <= gunData.Level)
                    {
                        iCount++;
                    }
                }
                else
                {
                    if (iLevel <= gunData.Level)
                    {
                        iCount++;
                    }
                }
            }
        }
        return iCount;
    }

	/// <summary>
	/// Returns null for names with no entry; otherwise returns the stored 13-slot array itself, in
	/// LoadGunWiki's slot order.
	/// </summary>
	public	string[]	GetGunWiki(string strGun)
	{
		if (!m_arrWiki.ContainsKey(strGun))
		{
			return null;
		}
		return m_arrWiki[strGun];
	}

	/// <summary>
	/// iSet is a tier index 0..5 here, unlike GetGunMaxLevel, where sets start at 1.
	/// </summary>
	public	int			GetGunPurchaseCount(int iSet)
	{
		return m_arrGunPurchaseCount[iSet];
	}

	/// <summary>
	/// Counts saved purchase flags directly, independent of the per-tier tallies.
	/// </summary>
	public	int			GetAllGunPurchaseCount()
	{
		int iCount = 0;
		foreach (GunData gunData in m_arrGunData)
		{
			if (true == gunData.Purchase)
			{
				iCount++;
			}
		}
		return iCount;
	}

	/// <summary>
	/// Overwrites one tier tally; nothing here keeps it in step with the saved purchase flags.
	/// </summary>
	public	void		SetGunPurchaseCount(int iSet, int iCount)
	{
		m_arrGunPurchaseCount[iSet] = iCount;
	}

    /// <summary>
    /// IsMaxLevel reloads each gun's saved kill total before comparing.
    /// </summary>
    public int GetMaxLevelCount()
    {
        int iCount = 0;
        foreach (GunData gunData in m_arrGunData)
        {
            if (gunData.IsMaxLevel())
            {
                iCount++;
            }
        }
        return iCount;
    }

    /// <summary>
    /// Resets every gun's saved unlock-view value to 0.
    /// </summary>
    public void InitGunViewLock()
    {
        for (int iGun = 0; iGun < m_arrGunData.Count; iGun++)
        {
            GunData gunData = (GunData)m_arrGunData[iGun];
            gunData.UnlockStageView = 0;
        }
    }

	/// <summary>
	/// Called by the purchase setter after each new purchase; reports the all-guns achievement once
	/// the purchased count reaches the list size.
	/// </summary>
	public void AllGunpChaseCheck()
	{
		if (AllGunData.Count <= GetAllGunPurchaseCount())
		{
			AchievementManager.instance.ReportProfile(ACHIEVEMENT_PROFILE.ALLGUN, 1);
		}
	}
}

/// <summary>
/// Per-gun stats and progress. Purchase, kill total and unlock view are saved under keys made of
/// strName plus a suffix, so guns with equal names share them.
/// </summary>
public struct GunData
{
    public const float MAX_SPEED = 0.11f;
    public const int UNLOCK_STAGE = 0;
	public	int		iId;
    public 	int		iTier;
    public	string	strName;
	public	int		iMp;
	public	int		iClearGp;
	public	int		iDifficulty;
    public	int		iMaxLevel;
    public	float	fDamage;
	public	int		iBullet;
	public	int		iTotalBullet;
	private float	fShootingSpeed;
	public	float	fDuration;

    public	float	fUpgradeDamage;
    public	int		iUpgradeBullet;
	public	float	fUpgradeShootingSpeed;
	public	float	fUpgradeDuration;
	public	int		iUpgradeTotalBullet;

	public	int		iCreateOpen;
	public	int		iItemNumber;
    public	int		iStageUnlock;
	public	float	fCashPrice;
	/// <summary>
	/// Kill thresholds taken from Lv1, Lv2, ... in XML order; Level and GetLevel assume ascending
	/// values.
	/// </summary>
	public	ArrayList	arrLeveData;

	private int iBestScore;
	/// <summary>
	/// In-memory kill total; LoadKill refreshes it from prefs and SaveTotalKill writes it back.
	/// </summary>
	private int iTotalKill;

	/// <summary>
	/// Unlock stage 0 means the gun is available from the start. Otherwise a grade other than -1
	/// unlocks it; stage 30 is looked up under set iTier, and other stages under iTier + 1.
	/// Example: tier 1 with unlock stage 12 checks set 2 stage 12.
	/// </summary>
	public	bool	UnlockStage()
	{
		if (0 == iStageUnlock)
		{
			return true;
		}
		if (30 == iStageUnlock)
		{
			int iGrade = GameManager.instance.GetStgageGrade(iTier, 30);
			if (-1 != iGrade)
			{
				return true;
			}
		}
		else
		{
			int iGrade = GameManager.instance.GetStgageGrade(iTier + 1, iStageUnlock);
			if (-1 != iGrade)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Saved in plain player prefs and reads as 0 when absent.
	/// </summary>
	public	int			UnlockStageView
	{
		get
		{
			string strUnLock = strName + "UnlockStageView";
			return UnityEngine.PlayerPrefs.GetInt(strUnLock, 0);
		}
		
		set
		{
			string strUnLock = strName + "UnlockStageView";
			UnityEngine.PlayerPrefs.SetInt(strUnLock, value);
		}
	}

	/// <summary>
	/// Saved as 1 in encrypted prefs; an absent key reads as not purchased.
	/// </summary>
	public	bool Purchase
    {
        get
        {
			string strPurchase = strName + "Purchase";
			if (1 == EncryptedPlayerPrefs.GetInt(strPurchase, 0))
			{
				return true;
			}
			return false;
        }
        set
        {
			string strPurchase = strName + "Purchase";

			// A purchase cannot be revoked through this setter, because false is ignored.
			if (false == value)
			{
				return;
			}

			// An already-bought gun returns here, so PurchaseLevel and the achievement check run
			// once per gun.
			if (1 == EncryptedPlayerPrefs.GetInt(strPurchase, 0))
			{
				return;
			}
			EncryptedPlayerPrefs.SetInt(strPurchase, 1);
			PurchaseLevel();
			GunManager.instance.AllGunpChaseCheck();
		}
    }

	/// <summary>
	/// Gives a newly bought gun the kill threshold at index iDifficulty - 1, so it starts at level
	/// iDifficulty; difficulty 1 keeps the current total. Example: thresholds 0, 10, 30, 60 with
	/// iDifficulty 3 store 30 kills, which Level maps to 3.
	/// </summary>
	void		PurchaseLevel()
	{
		if (1 != iDifficulty)
		{
			int iPurchaseGunLevel = iDifficulty - 1;
			iTotalKill = GetLevelKill(iPurchaseGunLevel);
			SaveTotalKill();
		}
	}

	/// <summary>
	/// Changes only the in-memory value; SaveTotalKill must run to persist it.
	/// </summary>
	public	int TotalKill
	{
		get
		{
			return iTotalKill;
		}
		set
		{
			iTotalKill = value;
		}
	}

	/// <summary>
	/// Raw value of the shootingspeed tag; ShootingSpeed() returns its reciprocal.
	/// </summary>
	public	float Speed
	{
		get
		{
			return fShootingSpeed;
		}
		set
		{
			fShootingSpeed = value;
		}
	}

	public	void		LoadKill()
	{
		string strTotalKill = strName + "TotalKill";
		iTotalKill = PlayerPrefs.GetInt(strTotalKill, 0);
	}

	public	void		SaveTotalKill()
	{
		string strTotalKill = strName + "TotalKill";
		PlayerPrefs.SetInt(strTotalKill, iTotalKill);
	}

	/// <summary>
	/// Returns the index of the first threshold above TotalKill, capped at iMaxLevel. Example:
	/// thresholds 0, 10, 30, 60 with 15 kills give 2. Level uses the in-memory total, so LoadKill
	/// must run first to reflect saved progress.
	/// </summary>
	public	int			Level
	{
		get
		{
			for (int iCount = 0; iCount < arrLeveData.Count; iCount++)
			{
				int iKill = (int)arrLeveData[iCount];
				if (iKill > TotalKill)
				{
					if (iCount >= iMaxLevel)
					{
						return iMaxLevel;
					}
					return iCount;
				}
			}
			
			// Reads index iMaxLevel - 1, so the list must hold at least iMaxLevel thresholds.
			int iLastKill = (int)arrLeveData[iMaxLevel-1];
			if (TotalKill >= iLastKill)
			{
				return iMaxLevel;
			}
			// Reached only when the thresholds are not in ascending order.
			return 0;
		}
	}

	/// <summary>
	/// Tiers 0 to 2 each map to their own mode; any other tier, negative ones included, maps to
	/// INFERNO.
	/// </summary>
	public	HELLGATEMODE	HellMode
	{
		get
		{
			HELLGATEMODE eMode = HELLGATEMODE.NORMAL; 
			if (0 == iTier)
			{
				eMode = HELLGATEMODE.NORMAL; 
			}
			else if (1 == iTier)
			{
				eMode = HELLGATEMODE.NIGHTMARE; 
			}
			else if (2 == iTier)
			{
				eMode = HELLGATEMODE.HELL; 
			}
			else
			{
				eMode = HELLGATEMODE.INFERNO; 
			}
			return eMode;
		}

	}

	/// <summary>
	/// Out-of-range levels, including -1 when ExpRate asks below level 0, read as 0 kills.
	/// </summary>
	public	int			GetLevelKill(int iLevel)
	{
		if (0 <= iLevel && arrLeveData.Count > iLevel)
		{
			return (int)arrLeveData[iLevel];
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Applies the same rule as Level to any kill count, but its fallback compares with the last
	/// list entry rather than index iMaxLevel - 1; an empty list throws.
	/// </summary>
	public	int			GetLevel(int iKill)
	{
		for (int iCount = 0; iCount < arrLeveData.Count; iCount++)
		{
			int iLevelKill = (int)arrLeveData[iCount];
			if (iLevelKill > iKill)
			{
				if (iCount >= iMaxLevel)
				{
					return iMaxLevel;
				}
				return iCount;
			}
		}

		int iLastKill = (int)arrLeveData[arrLeveData.Count - 1];
		if (iKill >= iLastKill)
		{
			return iMaxLevel;
		}
		return 0;
	}

	/// <summary>
	/// Returns the reciprocal of the stored value truncated, not rounded, to two decimals. Example:
	/// 0.15 gives 6.6666, which becomes 6.66.
	/// </summary>
	public	float	ShootingSpeed()
	{
		return (int)((1f / fShootingSpeed) * 100) / 100f;
	}

	/// <summary>
	/// Gives the fraction of the way from the lower threshold of the reached level to its upper
	/// threshold, from saved kills. Example: thresholds 0, 10, 30, 60 with 15 kills give level 2,
	/// bounds 10 and 30, and (15 - 10) / (30 - 10) = 0.25.
	/// </summary>
	public	float	ExpRate
	{
		get
		{
			LoadKill();
			int iLevel = GetLevel(iTotalKill);
            int iLowLevel = iLevel - 1;
			int iLowKill = GetLevelKill(iLowLevel);
            int iMaxKill = GetLevelKill(iLevel);
			int iKillInLevel = iTotalKill - iLowKill;
			int iLevelKillRange = iMaxKill - iLowKill;
			float fPercenter = (float)iKillInLevel / (float)iLevelKillRange;
			if (fPercenter > 1)
			{
				fPercenter = 1.0f;
			}

			// A negative ratio is only logged and is still returned.
			if (0 > fPercenter)
			{
				UnityEngine.Debug.Log("Error:" + (fPercenter).ToString() + " " + (iLowKill).ToString());
			}
			return fPercenter;
		}
	}

	/// <summary>
	/// Reloads the saved kill total first, so an outdated in-memory total does not affect the
	/// result.
	/// </summary>
	public	bool IsMaxLevel()
	{
		LoadKill();
		if (iMaxLevel <= Level)
		{
			return true;
		}
		return false;
	}
}
