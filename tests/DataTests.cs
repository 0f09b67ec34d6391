/*
 * Checks that the shipped data tables load through the game's own data classes and agree with each
 * other and with the code. Tests compare the count of each table's XML tags with the loaded
 * collections, pin known entries, and follow cross-references: item rows to cash guns, stage
 * scripts to zombie info, and every key the code or tables ask for to each language's strings and
 * font glyphs. Most tests begin with TestEnv.Fresh so that singletons such as GameManager,
 * GunManager and GameSetting start over. Scene-driven tests step the engine and then require
 * Engine.s_listException to be empty. AskedKeys gathers the key set shared by the two language
 * tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The shipped data (src/Resources) read by the game's own scripts, each giving what a job reads.
public class DataTests
{
	/// <summary>
	/// The languages that both the key test and the font test switch through; a language left out
	/// of this list is checked by neither.
	/// </summary>
	static readonly LanguageCode[] s_arrLanguage = { LanguageCode.KO, LanguageCode.EN, LanguageCode.JA, LanguageCode.ZH, LanguageCode.CH,
		LanguageCode.DE, LanguageCode.FR, LanguageCode.ES, LanguageCode.RU };

	/// <summary>
	/// Counts bare opening tags such as "&lt;Gun&gt;" in a TextAsset's text; a tag written with
	/// attributes would not match. A missing asset makes the cast yield null and the .text read
	/// throw.
	/// </summary>
	static int Count(string strPath, string strTag) { return Regex.Matches(((TextAsset)Resources.Load(strPath)).text, "<" + strTag + ">").Count; }

	/// <summary>
	/// CallerFilePath fills in this source file's own path at compile time, so the result is the
	/// src folder next to tests; callers must leave the argument out.
	/// </summary>
	static string Src([CallerFilePath] string strFile = "") { return Path.Combine(Path.GetDirectoryName(strFile), "..", "src"); }

	// A ZombieManager as the game scene holds it (Player.Tables builds the same).
	internal static ZombieManagerScript ZombieManager(bool bBubbleEvent)
	{
		// Unity defers Awake on an inactive object, so the manager wakes only after its three
		// referenced objects are assigned at activation.
		GameObject go = new GameObject("ZombieManager");
		go.SetActive(false);
		ZombieManagerScript s = go.AddComponent<ZombieManagerScript>();
		s.m_objGameManager = new GameObject("Main Camera");
		s.m_objUicamera = new GameObject("UiCamera");
		s.m_TxtNumTotalKill = new GameObject("txtNumTotalKill");
		go.SetActive(true);
		// Set after activation but before any engine step, so the manager's per-frame work sees
		// the bubble-event choice.
		GameManager.instance.ZooZooBubbleEventState = bBubbleEvent;
		return s;
	}

	[Fact]
	public void LevelTableGivesTheRankForAnExperience()
	{
		LevelDataScript data = new LevelDataScript();
		data.Init();
		// Experience 2999 still falls in the first rank, and 3000 moves to id 2, which pins that
		// boundary.
		Assert.Equal(1, data.GetLevel(0).iId);
		Assert.Equal("rank_private", data.GetLevel(2999).strLevel);
		Assert.Equal(2, data.GetLevel(3000).iId);
		Assert.Equal(0.5f, data.LevelRate(5500), 3);
		// An experience far past the table still resolves to a level, and that level counts as the
		// last.
		Assert.True(data.IsLastLevel(data.GetLevel(int.MaxValue)));
		Assert.False(data.IsLastLevel(data.GetLevel(0)));
	}

	[Fact]
	public void GunManagerLoadsEveryGunWithItsWikiAndKillLevels()
	{
		TestEnv.Fresh();
		ArrayList guns = GunManager.instance.AllGunData;
		// Every <Gun> entry in Scripts/Gun must become one GunData, with none dropped or doubled.
		Assert.Equal(Count("Scripts/Gun", "Gun"), guns.Count);
		foreach (GunData gun in guns)
		{
			// WeaponInfoScript lists the wiki lines of the gun it shows; GunData.Level reads the kill thresholds.
			Assert.True(GunManager.instance.GetGunWiki(gun.strName) != null, gun.strName + " has no wiki");
			// The threshold list needs an entry beyond iMaxLevel for the kill-level lookup, and
			// the tier must lie in 0..5.
			Assert.True(gun.arrLeveData.Count > gun.iMaxLevel && gun.iTier >= 0 && gun.iTier <= 5, gun.strName);
		}
		GunData m1911 = GunManager.instance.GetGunData("M1911");
		// Both sides are boxed, so each expected literal must match the field's type; 30 as an int
		// would not equal a float 30f.
		Assert.Equal(new object[] { 30f, 8, 64, 0.35f, 100f }, new object[] { m1911.fDamage, m1911.iBullet, m1911.iTotalBullet, m1911.Speed, m1911.fDuration });
		Assert.Equal("Pistol", GunManager.instance.GetGunWiki("M1911")[0]);
		// With 150 kills the M1911's thresholds place it at level 2.
		m1911.TotalKill = 150;
		Assert.Equal(2, m1911.Level);
		// A gun whose last threshold is its max level's is maxed at exactly that many kills.
		GunData maxed = new GunData { iMaxLevel = 3, arrLeveData = new ArrayList { 0, 100, 300 }, TotalKill = 300 };
		Assert.Equal(3, maxed.Level);
		// The data's decimals read the same where the decimal separator is a comma.
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		// The non-public constructor (Activator with true) builds a second GunManager that parses
		// the data under the comma culture; the finally block restores the culture for later
		// tests.
		try { Assert.Equal(0.35f, ((GunManager)Activator.CreateInstance(typeof(GunManager), true)).GetGunData("M1911").Speed); }
		finally { CultureInfo.CurrentCulture = culture; }
		// Cash gun number 2 is what an ITEM_GUN row with id 2 would grant.
		Assert.Equal("M1014", GunManager.instance.GetCashGunData(2).strName);
	}

	[Fact]
	public void ItemTableGivesTheStoreItemsWithProductIdsAndPrices()
	{
		TestEnv.Fresh();
		// The item table path is fixed by GameSetting; the count below reads the same asset.
		Assert.Equal("Scripts/ItemAndroidHalloween", GameSetting.instance.STR_ITEMDATA);
		ItemDataScript data = new ItemDataScript();
		data.Init();
		ArrayList all = data.AllItem();
		Assert.Equal(Count(GameSetting.instance.STR_ITEMDATA, "Item"), all.Count);
		// Product ids must be unique so that GetIdItem and purchase callbacks resolve each id to a
		// single item.
		Assert.Equal(all.Count, all.Cast<SItem>().Select(i => i.strProductID).Distinct().Count());
		SItem[] shown = data.ItemData;
		// ItemData holds one shown item per type, indexed by type, starting at level 1 with a
		// dollar price.
		for (int i = 0; i < (int)ITEM.MAX_ITEM; i++)
		{
			if (i == (int)ITEM.ITEM_GUN) continue; // the store does not show gun items
			Assert.Equal(i, shown[i].iType);
			Assert.Equal(1, shown[i].iId);
			Assert.StartsWith("$", shown[i].strPrice);
		}
		SItem grenade = data.GetIdItem("grenade30");
		// grenade30 is the second grenade row: a consumable $1.99 purchase worth 30.
		Assert.Equal(new object[] { (int)ITEM.ITEM_GRENADE, 2, "$1.99", true, 30 }, new object[] { grenade.iType, grenade.iId, grenade.strPrice, grenade.bConsume, grenade.iPurchaseCount });
		Assert.Equal(0.1f, data.GetItem((int)ITEM.ITEM_GUNDAMAGEUP, 2).fRate, 3);
		// A bought gun item (EventListenerScript) grants the gun of that item number.
		foreach (SItem gun in all.Cast<SItem>().Where(i => i.iType == (int)ITEM.ITEM_GUN))
			Assert.Equal(gun.strName, GunManager.instance.GetCashGunData(gun.iId).strName);
	}

	[Fact]
	public void SupplyTableGivesARankAndAGunLevelRewardForEverySet()
	{
		TestEnv.Fresh();
		SupplyDataScript data = new SupplyDataScript();
		data.Init();
		// Single throws when a set has zero or two matching rows, so each set needs exactly one
		// rank reward and one gun-level reward.
		List<SupplyData> list = data.GetArrSupply().Cast<SupplyData>().ToList();
		for (int iSet = 1; iSet <= GameSetting.MAX_SET; iSet++)
		{
			SupplyData rank = list.Single(s => s.m_iValue1 == iSet && s.m_eType == eSUPPLY.SUPPLY_RANK_FIRST);
			SupplyData gun = list.Single(s => s.m_iValue1 == iSet && s.m_eType == eSUPPLY.SUPPLY_GUNLEVEL_FIRST);
			Assert.True(rank.m_iBonus_Granade + rank.m_iBonus_Bullet + rank.m_iBonus_Gp > 0 && gun.m_iBonus_Granade + gun.m_iBonus_Bullet + gun.m_iBonus_Gp > 0);
			// A gun-level reward's target level lies in 1..10, and a freshly loaded rank reward is
			// not yet claimed.
			Assert.True(gun.m_iValue2 >= 1 && gun.m_iValue2 <= 10 && !rank.Success);
		}
		// Supply ids must be unique across all rows.
		Assert.Equal(list.Count, list.Select(s => s.m_iId).Distinct().Count());
	}

	[Fact]
	public void SnsBonusTablesGiveTheFacebookAndTwitterBonuses()
	{
		SNSBonusScript data = new SNSBonusScript();
		data.Init();
		// Spot values: index 0 and index 2 of each table.
		Assert.Equal(2, data.GetFaceBookBonus(0).m_iBonus_Granade);
		Assert.Equal(1000, data.GetFaceBookBonus(2).m_iBonus_Gp);
		Assert.Equal(500, data.GetTwitterBonus(0).m_iBonus_Gp);
		Assert.Equal(1, data.GetTwitterBonus(2).m_iBonus_Bullet);
		// Each daily share up to the maximum gives a reward (GameManager picks the bonus icon from it).
		for (int i = 0; i < GameSetting.MAX_DAILYFACEBOOK_BONUS; i++)
		{
			// Twitter uses the same maximum as Facebook, so both tables need rows
			// 0..MAX_DAILYFACEBOOK_BONUS-1.
			SnsBonusData f = data.GetFaceBookBonus(i), t = data.GetTwitterBonus(i);
			Assert.True(f.m_iBonus_Granade + f.m_iBonus_Bullet + f.m_iBonus_Gp > 0 && t.m_iBonus_Granade + t.m_iBonus_Bullet + t.m_iBonus_Gp > 0);
		}
	}

	[Fact]
	public void AchievementManagerLoadsTheAchievementsAndObjectives()
	{
		TestEnv.Fresh();
		// The getter makes the manager only once a run, so the test adds its own, as a scene would.
		AchievementManager manager = new GameObject("AchievementManager").AddComponent<AchievementManager>();
		// Loading the achievement and objective tables must raise nothing.
		Assert.Empty(Engine.s_listException);
		// One BOSS row per ACHIEVEMENT_BOSS member, and one PROFILL row per ACHIEVEMENT_PROFILE
		// member.
		Assert.Equal(Enum.GetValues(typeof(ACHIEVEMENT_BOSS)).Length, manager.GetAchieveData(ACHIEVEMENT_TYPE.BOSS).Count);
		Assert.Equal(Enum.GetValues(typeof(ACHIEVEMENT_PROFILE)).Length, manager.GetAchieveData(ACHIEVEMENT_TYPE.PROFILL).Count);
		// ReportSameCount(SPECIAL, n) finds the special achievement of value n.
		foreach (ACHIEVEMENT_SPECIAL e in Enum.GetValues(typeof(ACHIEVEMENT_SPECIAL)))
			Assert.Contains(manager.GetAchieveData(ACHIEVEMENT_TYPE.SPECIAL).Cast<ACHIEVEMENTINFO>(), a => a.m_iValue == (int)e);
		// Every achievement type from TOTALKILL up to MAX_ACHIEVEMENT needs at least one row.
		for (ACHIEVEMENT_TYPE e = ACHIEVEMENT_TYPE.TOTALKILL; e < ACHIEVEMENT_TYPE.MAX_ACHIEVEMENT; e++)
			Assert.NotEmpty(manager.GetAchieveData(e));
		for (int iSet = 1; iSet <= GameSetting.MAX_SET; iSet++)
		{
			// A fresh player's current objective in each set is group 1 with a positive target.
			ObjectiveData objective = manager.GetCurrentGroup(iSet);
			Assert.Equal(1, objective.iGroup);
			Assert.True(objective.iValue1 > 0);
		}
		// Four objectives per set.
		Assert.Equal(4 * GameSetting.MAX_SET, manager.GetArrayObjective().Count);
	}

	[Fact]
	public void StageInfoGivesEachSetItsBackground()
	{
		TestEnv.Fresh();
		// SetStage is private, so it is reached by reflection and called with (0, 0).
		MethodInfo setStage = typeof(FpsManagerScript).GetMethod("SetStage", BindingFlags.Instance | BindingFlags.NonPublic);
		// The component stays inactive, so only the invoked SetStage runs, not its Awake or Start.
		GameObject player = new GameObject("Main Camera");
		player.SetActive(false);
		FpsManagerScript fps = player.AddComponent<FpsManagerScript>();
		GameSet.GameMode = GAMEMODE.GAME_MISSION;
		// Each triple is set, stage and expected background number; for example, set 5 stage 17
		// must load BackGround05.
		foreach (int[] stage in new[] { new[] { 1, 1, 1 }, new[] { 2, 5, 2 }, new[] { 3, 30, 3 }, new[] { 5, 17, 5 } })
		{
			GameManager.instance.Set = stage[0];
			GameManager.instance.Stage = stage[1];
			setStage.Invoke(fps, new object[] { 0, 0 });
			// A step lets the instantiated background appear before it is looked up by its clone
			// name.
			Engine.Step();
			GameObject back = Engine.FindActive("BackGround0" + stage[2] + "(Clone)");
			Assert.NotNull(back);
			// Child C's texture is named after the background, which pins the texture as well as
			// the prefab.
			Assert.Equal("BackGround0" + stage[2], back.transform.Find("C").renderer.material.mainTexture.name);
		}
	}

	[Fact]
	public void EveryStageScriptGivesItsZombies()
	{
		TestEnv.Fresh();
		Player.Tables.Register();
		GameSet.GameMode = GAMEMODE.GAME_MISSION;
		for (int iSet = 1; iSet <= GameSetting.MAX_SET; iSet++)
			for (int iStage = iSet == 1 ? 0 : 1; iStage <= (iSet == 1 ? 31 : GameSetting.MAX_GAMESTAGE); iStage++)
			{
				// Resets between stages so earlier managers and zombies are not counted.
				Engine.Reset();
				// Stage 31 is the bubble event's, played in place of a stage.
				string strStage = "Set" + iSet + "/Stage" + iStage;
				GameManager.instance.Set = iSet;
				GameManager.instance.Stage = iStage == 31 ? 1 : iStage;
				GameSet.STAGE_TUTORIAL = 0 == iStage;
				int iCount = Count("Scripts/Game/" + strStage, "Zombie");
				ZombieManagerScript manager = ZombieManager(iStage == 31);
				// Waits at most iCount + 3 steps, stopping early once every zombie exists; 20
				// zombies allow 23 steps.
				for (int i = 0; i < iCount + 3 && manager.GetComponentsInChildren<ZombieScript>().Length < iCount; i++) Engine.Step();
				ZombieScript[] zombies = manager.GetComponentsInChildren<ZombieScript>();
				GameSet.STAGE_TUTORIAL = false;
				Assert.True(0 == Engine.s_listException.Count, strStage + ": " + string.Join("\n", Engine.s_listException));
				// iCount > 0 also rejects a stage script that is missing or empty.
				Assert.True(iCount > 0 && iCount == zombies.Length, strStage + ": " + zombies.Length + " of " + iCount);
				// Outside boss stages each zombie walks with the mover its zombie info names.
				if (0 != iStage % 10)
					Assert.All(zombies, z => Assert.NotNull(z.GetComponent<MoveDirectScript>()));
			}
	}

	[Fact]
	public void ZombieInfoGivesEachZombieItsStats()
	{
		// GameManager holds the ZombieInfoDataScript and answers for it.
		GameManager.instance.Stage = 1;
		ZombieInfoData basic = GameManager.instance.GetZombieInfData(0, 1);
		Assert.Equal(new object[] { ZOMBIE_MOVE.MOVE_BASE, 100, 5, 1f, 4f }, new object[] { basic.zMoveType, basic.iEnergy, basic.iAttackDamage, basic.fMoveSpeed, basic.fEndZombieLine });
		// Every group and id a stage script names has its stats (ZombieManagerScript.CreateZombie looks each up);
		// bosses (group 5) and the tutorial keep their prefab's.
		foreach (string strFile in Directory.GetFiles(Path.Combine(Resources.Folder, "Scripts", "Game"), "Stage*.xml", SearchOption.AllDirectories))
			foreach (Match m in Regex.Matches(File.ReadAllText(strFile), @"<group>(\d+)</group><id>(\d+)</id>"))
			{
				// File names are StageN.xml, so Substring(5) drops "Stage"; Stage17.xml sets Stage
				// to 17 before the lookup.
				GameManager.instance.Stage = int.Parse(Path.GetFileNameWithoutExtension(strFile).Substring(5));
				int iGroup = int.Parse(m.Groups[1].Value);
				ZombieInfoData info = GameManager.instance.GetZombieInfData(iGroup, int.Parse(m.Groups[2].Value));
				// A zero speed is allowed only for bosses (group 5) and for stage 0.
				Assert.True(info.fMoveSpeed > 0 || 5 == iGroup || 0 == GameManager.instance.Stage, strFile + " " + m.Value);
			}
		// Every <Zombie> in Zombieinfo must be loaded.
		Assert.Equal(Count("Scripts/Game/Zombieinfo", "Zombie"), GameManager.instance.GetAllZombieInfoData.Count);
	}

	[Fact]
	public void FacebookMessagesGiveAPictureForEveryFeed()
	{
		FacebookMessageDataScript data = new FacebookMessageDataScript();
		data.Init();
		for (FEEDMESSAGE e = FEEDMESSAGE.FEED_MISSION; e < FEEDMESSAGE.MAX_FEED; e++)
			Assert.StartsWith("http://", data.GetFacebookMessage((int)e, "1"));
		Assert.EndsWith("/trophy.png", data.GetFacebookMessage((int)FEEDMESSAGE.FEED_TROPHY, "50K"));
		// An out-of-range feed gives an empty string rather than throwing.
		Assert.Equal(string.Empty, data.GetFacebookMessage((int)FEEDMESSAGE.MAX_FEED, "1"));
	}

	// The keys the code names, and the keys the data tables name, for the screens that show them.
	static HashSet<string> AskedKeys()
	{
		HashSet<string> keys = new HashSet<string>();
		// Scans src only at its top level (GetFiles' default), and catches only literal keys
		// passed to Language.Get or assigned to strAddress; keys built at run time are missed.
		foreach (string strFile in Directory.GetFiles(Src(), "*.cs"))
			foreach (Match m in Regex.Matches(File.ReadAllText(strFile), @"(?:Language\.Get\s*\(\s*|strAddress\s*=\s*)""([^""]+)""\s*[);]"))
				keys.Add(m.Groups[1].Value);
		LevelDataScript level = new LevelDataScript();
		level.Init();
		// Walks the ranks by asking for the level at each rank's iScore, and stops only when
		// IsLastLevel holds.
		for (Level l = level.GetLevel(0); ; l = level.GetLevel(l.iScore))
		{
			keys.Add(l.strLevel);
			if (level.IsLastLevel(l)) break;
		}
		ItemDataScript item = new ItemDataScript();
		item.Init();
		foreach (SItem i in item.AllItem())
		{
			// Gun rows are skipped, as are consumables other than the first id.
			if (i.iType == (int)ITEM.ITEM_GUN || (i.bConsume && i.iId != ItemDataScript.FIRST_ID)) continue;
			keys.Add(i.strName);
			// Each kept item asks for its Address followed by 1 to 5.
			for (int s = 1; s <= 5; s++) keys.Add(i.Address + s);
		}
		AchievementManager manager = new GameObject("AchievementManager").AddComponent<AchievementManager>();
		for (ACHIEVEMENT_TYPE e = ACHIEVEMENT_TYPE.BOSS; e < ACHIEVEMENT_TYPE.MAX_ACHIEVEMENT; e++)
			foreach (ACHIEVEMENTINFO a in manager.GetAchieveData(e)) keys.UnionWith(new[] { a.m_strName, a.m_strCondition, a.m_strCondition1 });
		foreach (ObjectiveData o in manager.GetArrayObjective()) keys.Add(o.AddressStr);
		keys.Remove(string.Empty);
		return keys;
	}

	[Fact]
	public void EveryLanguageHasEveryKeyTheCodeAndDataAskFor()
	{
		TestEnv.Fresh();
		HashSet<string> keys = AskedKeys();
		// More than 300 keys shows that the source scan and the tables actually produced keys.
		Assert.True(keys.Count > 300);
		foreach (LanguageCode e in s_arrLanguage)
		{
			Language.SwitchLanguage(e);
			Assert.Equal(e, Language.CurrentLanguage());
			// Language.Get falls back to the key itself, so a result equal to its key counts as
			// missing.
			string[] missing = keys.Where(k => Language.Get(k) == k).ToArray();
			Assert.True(0 == missing.Length, e + " lacks " + string.Join(", ", missing));
		}
		// Restores English for later tests and pins one known English string.
		Language.SwitchLanguage(LanguageCode.EN);
		Assert.Equal("Bullet Time Finisher", Language.Get("achieve_boss0_name"));
	}

	[Fact]
	public void EveryLanguagesFontCoversItsTexts()
	{
		TestEnv.Fresh();
		HashSet<string> keys = AskedKeys();
		foreach (LanguageCode e in s_arrLanguage)
		{
			Language.SwitchLanguage(e);
			// Loads the current language's fonts before the two font slots are read.
			LocalizeManager.instance.SetFont();
			foreach (ExText.FontCount eFont in new[] { ExText.FontCount.FontOne, ExText.FontCount.FontTwo })
			{
				Assert.True(LocalizeManager.instance.GetXmlFontElement(eFont)._info._size > 0);
				Dictionary<int, ExChrInfo> chars = LocalizeManager.instance.GetCharacterSet(eFont);
				// Glyphs are keyed by character code; newlines need no glyph, and each missing
				// character is listed once.
				string strMissing = new string(keys.SelectMany(k => Language.Get(k)).Where(c => c != '\n' && !chars.ContainsKey(c)).Distinct().ToArray());
				Assert.True(0 == strMissing.Length, e + " " + eFont + " lacks \"" + strMissing + "\"");
			}
		}
		// Puts English and its fonts back for later tests.
		Language.SwitchLanguage(LanguageCode.EN);
		LocalizeManager.instance.SetFont();
	}
}
