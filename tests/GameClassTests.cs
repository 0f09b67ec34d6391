/*
 * Drives the game's own classes through the scripts and scenes that use them. Covered here are
 * language switching and ExText labels, zombie movers, the iPhoneToMouse touch shim, shared item
 * purchase state, daily SNS bonuses, medal posts, pickups, store slots and pop-ups, hell gate
 * lists and zombies, big zombies, and the achievement list. Each test starts from TestEnv.Fresh,
 * and most register Player.Tables. Time advances with Engine.Step or Engine.Frames, taps and drags
 * come from the simulated Input, and most tests end by requiring Engine.s_listException to be
 * empty. Zombie, PlayStage and Store build shared starting states.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The classes written for the game (issue 4), through the scripts that use them.
public class GameClassTests
{
	[Fact]
	public void LanguageSwitchChangesTheTextsAndTheOptionButtonCyclesIt()
	{
		// Requires English and Russian to differ and English to be a real translation, not the
		// bare key.
		TestEnv.Fresh();
		Player.Tables.Register();
		Language.SwitchLanguage(LanguageCode.EN);
		string strEn = Language.Get("ingame_kill");
		Language.SwitchLanguage(LanguageCode.RU);
		string strRu = Language.Get("ingame_kill");
		Assert.NotEqual(strEn, strRu);
		Assert.NotEqual("ingame_kill", strEn);
		// The option pop-up's language button goes RU -> KO -> EN and relabels the texts tagged Local.
		GameObject option = (GameObject)Object.Instantiate(Resources.Load("Common/PopUp/Common/Option"));
		GameObject label = new GameObject("txtKill");
		// Only labels tagged Local are relabelled by the language button.
		label.tag = "Local";
		ExText text = label.AddComponent<ExText>();
		text.strAddress = "ingame_kill";
		// After one step the label shows the current language, Russian.
		Engine.Step();
		Assert.Equal(strRu, text.text);
		GameObject button = option.transform.Find("UI_popup_Language").gameObject;
		// Two taps go RU to KO to EN.
		Input.Tap(button);
		Input.Tap(button);
		Engine.Frames(4);
		Assert.Equal(LanguageCode.EN, Language.CurrentLanguage());
		Assert.Equal(strEn, text.text);
		// The choice is saved in PlayerPrefs as "EN".
		Assert.Equal("EN", PlayerPrefs.GetString("Language"));
		Assert.Empty(Engine.s_listException);
	}

	[Fact]
	public void ExTextShowsItsKeysTextInTheLanguagesFont()
	{
		TestEnv.Fresh();
		Language.SwitchLanguage(LanguageCode.EN);
		LocalizeManager.instance.SetFont();
		GameObject go = new GameObject("txtTotalKill");
		// The object is inactive while strAddress and the colour are set, so the label wakes with
		// them in place.
		go.SetActive(false);
		ExText text = go.AddComponent<ExText>();
		text.strAddress = "ingame_totalkill";
		text._defaultColor = Color.red;
		go.SetActive(true);
		Engine.Step();
		string strEn = text.text;
		Assert.Equal(Language.Get("ingame_totalkill"), strEn);
		Assert.NotEqual("ingame_totalkill", strEn);
		// English labels use mat_font, tinted with the default colour (red: r 1, g 0).
		Assert.Equal("mat_font", go.renderer.material.name);
		Assert.Equal(1f, go.renderer.material.color.r);
		Assert.Equal(0f, go.renderer.material.color.g);
		// A second-font label in a two-font language takes that language's second font.
		Language.SwitchLanguage(LanguageCode.DE);
		// Switching to the second font and calling SetLanguageText reapplies both text and
		// material for German.
		text._fontCount = ExText.FontCount.FontTwo;
		text.SetLanguageText();
		Assert.Equal(Language.Get("ingame_totalkill"), text.text);
		Assert.NotEqual(strEn, text.text);
		Assert.Equal("mat_font1", go.renderer.material.name);
		// Back to English for later tests.
		Language.SwitchLanguage(LanguageCode.EN);
	}

	// A zombie of the stage's first kind, set up by the messages ZombieManagerScript.CreateZombie sends.
	static ZombieScript Zombie(ZOMBIE_MOVE eMove, float fSpeed)
	{
		TestEnv.Fresh();
		Player.Tables.Register();
		GameSet.GameMode = GAMEMODE.GAME_MISSION;
		GameObject prefab = (GameObject)Resources.Load("Game/ZombieTest/Group0/Zombie1");
		GameObject go = (GameObject)Object.Instantiate(prefab, new Vector3(0f, 0f, 10f), prefab.transform.rotation);
		go.SendMessage("SetMove", eMove);
		go.SendMessage("SetMoveSpeed", fSpeed);
		go.SendMessage("SetEndZombieLine", 4f);
		return go.GetComponent<ZombieScript>();
	}

	[Fact]
	public void ZombieMoverWalksToTheEndLineAndTheZombieAttacks()
	{
		ZombieScript zombie = Zombie(ZOMBIE_MOVE.MOVE_BASE, 3f);
		Assert.IsType<MoveDirectScript>(zombie.GetComponent<MoveDirectScript>());
		// At speed 3 the zombie goes from z 10 to z 7 over 60 frames.
		Engine.Frames(60);
		Assert.Equal(7f, zombie.transform.position.z, 2);
		Assert.False(zombie.animation.IsPlaying("Attack"));
		// The mover calls SetMoveEnd at the line, which starts the attack clip.
		TestEnv.FramesUntil(() => zombie.animation.IsPlaying("Attack"), 70);
		Engine.Frames(30);
		// After 30 attack frames it is still at the end line, z 4.
		Assert.Equal(4f, zombie.transform.position.z, 3);
		// Hidden (ZombieScript.Hide), the mover stops.
		zombie = Zombie(ZOMBIE_MOVE.MOVE_BASE, 3f);
		zombie.SendMessage("Hide");
		Engine.Frames(30);
		// A hidden zombie never leaves z 10.
		Assert.Equal(10f, zombie.transform.position.z, 3);
		Assert.Empty(Engine.s_listException);
	}

	[Fact]
	public void SideMoverTurnsBackAtTheEdge()
	{
		ZombieScript zombie = Zombie(ZOMBIE_MOVE.MOVE_LEFTSIDE, 1f);
		// MoveSideScript is found through GetComponent<MoveDirectScript>, so it derives from
		// MoveDirectScript.
		Assert.IsType<MoveSideScript>(zombie.GetComponent<MoveDirectScript>());
		float fMin = 0f;
		// Records the leftmost x over 150 steps: it must reach -MAX_SIDE and then be more than 0.4
		// back to the right.
		for (int i = 0; i < 150; i++)
		{
			Engine.Step();
			fMin = Math.Min(fMin, zombie.transform.position.x);
		}
		Assert.Equal(-GameSet.MAX_SIDE, fMin, 3);
		Assert.True(zombie.transform.position.x > fMin + 0.4f);
		Assert.Equal(7.5f, zombie.transform.position.z, 2);
	}

	[Fact]
	public void TouchInputReportsAFedTapAndDragWithTheirPhases()
	{
		// A tap gives Began, Ended; a two-step drag gives Began, Moved, Moved, Ended.
		TouchPhase[] arrPhase = { TouchPhase.Began, TouchPhase.Ended, TouchPhase.Began, TouchPhase.Moved, TouchPhase.Moved, TouchPhase.Ended };
		// On the device the touches, elsewhere the mouse.
		try
		{
			foreach (RuntimePlatform ePlatform in new[] { RuntimePlatform.Android, RuntimePlatform.WindowsPlayer })
			{
				TestEnv.Fresh();
				// The platform picks whether iPhoneToMouse reads touches or the mouse; each is fed
				// the same gestures.
				Application.platform = ePlatform;
				Input.Tap(new GameObject("Button"));
				Input.Drag(new Vector2(100f, 50f), new Vector2(30f, 0f), 2);
				for (int i = 0; i < arrPhase.Length; i++)
				{
					Engine.Step();
					Assert.Equal(1, iPhoneToMouse.touchCount);
					iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
					Assert.Equal(arrPhase[i], touch.phase);
					// A 30-pixel drag over 2 steps moves 15 per step; it ends at 100 + 30 = 130.
					if (3 == i) Assert.Equal(15f, touch.deltaPosition.x, 3);
					if (5 == i) Assert.Equal(130f, touch.position.x, 3);
				}
				Engine.Step();
				// After the last phase no touch remains.
				Assert.Equal(0, iPhoneToMouse.touchCount);
			}
		}
		finally { Application.platform = RuntimePlatform.Android; }
	}

	[Fact]
	public void ItemPurchaseAndEquipAreKeptForEveryCopyOfTheItem()
	{
		TestEnv.Fresh();
		SItem bought = GameManager.instance.GetIdItem("damageup1");
		Assert.False(bought.Purchased || bought.Equip);
		bought.Purchased = true;
		bought.Equip = true;
		SItem copy = GameManager.instance.GetItem((int)ITEM.ITEM_GUNDAMAGEUP, 1);
		// Purchase and equip set through GetIdItem show on the item GetItem returns for the same
		// type and level.
		Assert.True(copy.Purchased && copy.Equip);
		// The store then offers the next level, and the gun (GunScript.SetGun) uses the bought one.
		SItem shown = GameManager.instance.ItemData[(int)ITEM.ITEM_GUNDAMAGEUP];
		// Once level 1 is bought, the store shows level 2.
		Assert.Equal(2, shown.iId);
		Assert.Equal(0.05f, GameSetting.instance.GetItemRate(shown), 3);
		// GetLevelUpItem of the shown item returns the bought level, whose Equip follows the copy.
		Assert.True(GameManager.instance.GetLevelUpItem(shown).Equip);
		copy.Equip = false;
		Assert.False(GameManager.instance.GetLevelUpItem(shown).Equip);
		Assert.True(bought.Purchased);
		// A fresh environment drops the purchase, so it did not outlive the test's saved data.
		TestEnv.Fresh();
		Assert.False(GameManager.instance.GetIdItem("damageup1").Purchased);
	}

	[Fact]
	public void FeedBonusesArePaidOnceADayAndAgainTheNextDay()
	{
		// Fresh returns the folder that holds the PlayerPrefs file edited below.
		string folder = TestEnv.Fresh();
		GameManager gm = GameManager.instance;
		for (int iDay = 1; iDay <= 2; iDay++)
		{
			int iTotal = gm.Gp + gm.Grenade + gm.BlitTime;
			Assert.False(gm.HasTwitterDayBonus || gm.HasFacebookDayBonus, "day " + iDay);
			// Two posts on each: the first pays the day's bonus, the second nothing.
			for (int i = 0; i < 2; i++)
			{
				// Each network is posted twice; only the first post a day pays.
				gm.CompleteTwitterFeed();
				gm.CompleteFaceBookFeed();
			}
			// The counts carry across days, so they equal the day number.
			Assert.Equal(iDay, gm.TwitterBonusCount);
			Assert.Equal(iDay, gm.FacebookBonusCount);
			Assert.True(gm.Gp + gm.Grenade + gm.BlitTime > iTotal);
			// A day passes: the dates kept today become yesterday's.
			string strPath = System.IO.Path.Combine(folder, "PlayerPrefs.json");
			string strToday = DateTime.Now.ToString("yyyyMMdd"), strYesterday = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
			// Every saved ":yyyyMMdd" of today becomes yesterday's, so the second loop starts on a
			// new day.
			System.IO.File.WriteAllText(strPath, System.IO.File.ReadAllText(strPath).Replace(":" + strToday, ":" + strYesterday));
			// Assigned again after the edit; the second day's checks rely on the edited dates
			// being read.
			PlayerPrefs.Folder = folder;
		}
	}

	[Fact]
	public void MedalPopUpSharesTheMedalsSetAndObjective()
	{
		TestEnv.Fresh();
		Player.Tables.Register();
		GameObject popUp = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MEDAL, new GameObject("Control"), string.Empty);
		// Set 2, group 3 fill the posted texts checked at the end.
		popUp.SendMessage("SetObjective", new ObjectiveData { iSet = 2, iGroup = 3 });
		Engine.Step();
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Console output is captured to read the messages posted.
		Console.SetOut(log);
		try
		{
			Input.Tap(popUp.transform.Find("Facebook/Facebook").gameObject);
			Engine.Frames(2);
			// Twitter posts once the user is signed in.
			Input.Tap(popUp.transform.Find("Twitter/Twitter").gameObject);
			Engine.Frames(2);
			TwitterAndroid.Answer("Sign in");
			Input.Tap(popUp.transform.Find("Twitter/Twitter").gameObject);
			Engine.Frames(2);
		}
		finally { Console.SetOut(console); }
		// The Facebook and Twitter texts both name set 2 and group 3.
		Assert.Contains("I Cleared Objective 3 in the Set 2.", log.ToString());
		Assert.Contains("I Cleared Act 3 in the Group 2.", log.ToString());
		Assert.Empty(Engine.s_listException);
	}

	// A campaign stage started as the mission screen starts it, with the M1911.
	static void PlayStage(int iSet, int iStage)
	{
		// Clears state, registers tables, chooses set, stage and M1911, then loads the game scene.
		TestEnv.Fresh();
		Player.Tables.Register();
		GameManager.instance.Set = iSet;
		GameManager.instance.Stage = iStage;
		GunManager.instance.GunName = "M1911";
		Engine.LoadFirstScene(GameSetting.S_GAME);
	}

	[Fact]
	public void HealthPickupRestoresTheGunsHealth()
	{
		PlayStage(1, 2);
		Engine.Step();
		GunScript gun = Engine.FindActive("M1911(Clone)").GetComponent<GunScript>();
		TextMesh hp = GameObject.Find("txtCurrentHp").GetComponent<TextMesh>();
		string strFull = hp.text;
		// Before damage the HUD shows the level-1 M1911's 105.
		Assert.Equal("105", strFull); // M1911 at level 1: 100 + 5
		// 30 damage leaves 105 - 30 = 75.
		gun.Damage(30f, gun.transform.position, ZOMBIEGROUP.ZOMBIE_BASE);
		Assert.Equal("75", hp.text);
		// A shot that hits the pickup sends it the gun (GunScript: SendMessage("Damage", gameObject)).
		GameObject item = new GameObject("Item");
		item.AddComponent<ItemScript>();
		item.SendMessage("Damage", gun.gameObject);
		Engine.Step();
		// The pickup heals back to full.
		Assert.Equal(strFull, hp.text);
		// Unity's bool conversion is false for a destroyed object, so the pickup is gone.
		Assert.False(item);
		Assert.Empty(Engine.s_listException);
	}

	[Fact]
	public void StageHudShowsSmallIconsForTheEquippedItemsButTheLevelUpOnes()
	{
		PlayStage(1, 2);
		// Equips one plain item and one level-up item.
		foreach (string strId in new[] { "ironbullet", "damageup1" })
		{
			SItem item = GameManager.instance.GetIdItem(strId);
			item.Equip = true;
		}
		Engine.Step();
		Transform[] icons = Array.FindAll(GameObject.Find("UiCamera").GetComponentsInChildren<Transform>(), t => t.name == "SmallItem(Clone)");
		// Only the plain item's small icon appears; level-up items get none.
		Assert.Equal(new[] { "Ui_storeitem_0Small" }, Array.ConvertAll(icons, t => t.renderer.material.mainTexture.name));
		Assert.Empty(Engine.s_listException);
	}

	[Fact]
	public void SpriteUpdateShowsItsSpritesAtStartAndHidesThemOnView()
	{
		TestEnv.Fresh();
		GameObject go = new GameObject("Sprites");
		Sprite sprite = new GameObject("Sprite").AddComponent<Sprite>();
		// The sprite starts hidden; the first step shows it, and View hides it again.
		sprite.Hide(true);
		go.AddComponent<SpriteUpdateScript>().m_arrSprite = new[] { sprite };
		Engine.Step();
		Assert.True(sprite.renderer.enabled);
		go.SendMessage("View", 1);
		Assert.False(sprite.renderer.enabled);
	}

	[Fact]
	public void StoreBuyOnAConsumableSlotOpensThatItemsPopUp()
	{
		// Parallel arrays: each store item and the pop-up its buy button must open.
		ITEM[] arrItem = { ITEM.ITEM_BULLETTIME, ITEM.ITEM_GP, ITEM.ITEM_GRENADE, ITEM.ITEM_STAMINA };
		Type[] arrPopUp = { typeof(PopUpBlitTimeScript), typeof(PopUpGpScript), typeof(PopUpGrenadeScript), typeof(PopUpStaminaScript) };
		for (int i = 0; i < arrItem.Length; i++)
		{
			TestEnv.Fresh();
			Player.Tables.Register();
			// The store needs an AchievementManager, added as a scene would.
			new GameObject("AchievementManager").AddComponent<AchievementManager>();
			Engine.LoadFirstScene(GameSetting.S_STORE);
			Engine.Frames(2);
			// Each slot is named "Slot" plus the item type number.
			Input.Tap(Engine.FindActive("Slot" + (int)arrItem[i]).transform.Find("Store_Buy").gameObject);
			Engine.Frames(3);
			for (int j = 0; j < arrPopUp.Length; j++)
				Assert.True((i == j) == (null != Object.FindObjectOfType(arrPopUp[j])), arrItem[i] + " " + arrPopUp[j].Name);
			Assert.Empty(Engine.s_listException);
		}
	}

	// The store with an item chosen from the mission's ad (GameSetting.m_iMissionImteAD), or a random one.
	static void Store(int iAdItem)
	{
		TestEnv.Fresh();
		Player.Tables.Register();
		new GameObject("AchievementManager").AddComponent<AchievementManager>();
		// A negative item means no mission ad, so a random item is chosen.
		GameSetting.instance.m_bMissionItemAD = 0 <= iAdItem;
		GameSetting.instance.m_iMissionImteAD = iAdItem;
		Engine.LoadFirstScene(GameSetting.S_STORE);
		Engine.Frames(2);
	}

	[Fact]
	public void StoreShowsTheSlotOfTheChosenItemAndRefreshesOnAPurchaseAfterAPopUp()
	{
		// Item 11 sits in the last place of the row, where the gacha item 10 has no slot.
		foreach (int iItem in new[] { 10, 11 })
		{
			// Item 10 has no slot, so it shows the same place as 11: slot 11 centred at x 0 with
			// Text_Scroll12 lit.
			Store(iItem);
			Assert.Equal(0f, Engine.FindActive("Slot11").transform.position.x, 3);
			Assert.True(GameObject.Find("Text_Scroll12").renderer.enabled, "item " + iItem);
		}
		// Scrolled to the last place, item 11 is chosen.
		Store(-1);
		// Eleven left-arrow taps, 20 frames each, reach the last place.
		for (int i = 0; i < 11; i++)
		{
			Input.Tap(GameObject.Find("Arrow_Left"));
			Engine.Frames(20);
		}
		Assert.True(GameObject.Find("Text_Scroll12").renderer.enabled);
		// After a pop-up (the GP one) closes, a purchase still refreshes the row.
		Input.Tap(Engine.FindActive("Slot" + (int)ITEM.ITEM_GP).transform.Find("Store_Buy").gameObject);
		Engine.Frames(3);
		Input.Tap(((PopUpGpScript)Object.FindObjectOfType(typeof(PopUpGpScript))).transform.Find("Cancel").gameObject);
		Engine.Frames(3);
		SItem bought = GameManager.instance.GetIdItem("ironbullet");
		bought.Purchased = true;
		// The purchase event must refresh the row even after a pop-up, marking Slot0 sold out.
		GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "ironbullet" });
		Assert.True(Engine.FindActive("Slot0").transform.Find("Text_SoldOut").renderer.enabled);
		Assert.Empty(Engine.s_listException);
	}

	[Fact]
	public void HellGateGunListScrollsToItsLastGunAndADragSelectsNoGun()
	{
		TestEnv.Fresh();
		Player.Tables.Register();
		GunData gun = (GunData)GunManager.instance.AllPlayGunData[1];
		// Buys the second playable gun so its row can be dragged.
		gun.Purchase = true;
		GameObject list = (GameObject)Object.Instantiate(Resources.Load("Common/Popup/HellGate/Gun_CheckList_UI"));
		int iCount = GunManager.instance.AllPlayGunData.Count;
		// One frame per gun plus two for the list to build.
		Engine.Frames(iCount + 2);
		Transform rows = list.transform.Find("Gun_Position");
		string strGun = GunManager.instance.GunName;
		// A drag that starts and ends on the second gun's row scrolls; it is no tap on that gun.
		Input.Drag(rows.Find(gun.strName).gameObject, new Vector2(0f, 20f), 2);
		Engine.Frames(10);
		Assert.Equal(strGun, GunManager.instance.GunName);
		// A long drag up stops with the last three guns in view.
		Input.Drag(new Vector2(480f, 100f), new Vector2(0f, 500f), 10);
		Engine.Frames(150);
		// The list stops at 126 + 70 per gun beyond three; 10 guns give 126 + 490 = 616.
		Assert.Equal(126f + 70f * (iCount - 3), rows.localPosition.y, 3);
		Assert.Empty(Engine.s_listException);
	}

	[Fact]
	public void HellGateZombiesGetTheHellGateAttackDamage()
	{
		TestEnv.Fresh();
		Player.Tables.Register();
		GameManager.instance.Set = 1;
		GameManager.instance.Stage = GameSetting.HELLGATE_GAMESTAGE;
		GameSet.GameMode = GAMEMODE.GAME_HELLGATE;
		ZombieManagerScript.HellgateMode = HELLGATEMODE.NORMAL;
		// FpsManagerScript's Awake, before the manager's, starts the hell gate score.
		GameSet.instance.Init();
		try
		{
			// Reuses the scene-style manager; no bubble event.
			ZombieManagerScript manager = DataTests.ZombieManager(false);
			Engine.Frames(10);
			ZombieScript[] zombies = manager.GetComponentsInChildren<ZombieScript>();
			Assert.NotEmpty(zombies);
			// CreateZombie sends the info's attack damage times 1.5, a float (at least a bat's 4 x 1.5).
			Assert.All(zombies, z => Assert.True(z.m_fAttackDamage >= 6f, z.name + " attack " + z.m_fAttackDamage));
			// At the second rage level a zombie that shows up animates at that level's speed.
			GameSet.instance.HELLGATE_ADDSPEED = 1.4f;
			// Waits up to 600 frames for a zombie to show at the new rage speed.
			TestEnv.FramesUntil(() => Array.Exists(zombies, z => !z.OnHide()), 600);
			ZombieScript shown = Array.Find(zombies, z => !z.OnHide());
			// Every clip of that zombie plays at 1.4.
			Assert.All(shown.animation.Cast<AnimationState>(), state => Assert.Equal(1.4f, state.speed));
			Assert.Empty(Engine.s_listException);
		}
		finally { GameSet.GameMode = GAMEMODE.GAME_MISSION; GameSet.instance.HELLGATE_ADDSPEED = 1.0f; }
	}

	[Fact]
	public void BigZombieDropsSmallOnesThenWalksOnAtItsClipsEnd()
	{
		// Set 3 stage 5 spawns a big zombie that drops small ones.
		PlayStage(3, 5);
		Func<Type, Component[]> all = t => Array.ConvertAll(Object.FindObjectsOfType(t), o => (Component)o);
		// Waits for the big zombie, then for three more small zombies than before.
		TestEnv.FramesUntil(() => all(typeof(ZombieRespawnScript)).Length == 1, 400);
		int iSmall = all(typeof(ZombieSmallScript)).Length;
		Transform big = all(typeof(ZombieRespawnScript))[0].transform;
		TestEnv.FramesUntil(() => all(typeof(ZombieSmallScript)).Length == iSmall + 3, 400);
		Engine.Frames(2);
		// It holds still for 15 frames while its clip plays, then walks on (z shrinks).
		float z = big.position.z;
		Engine.Frames(15);
		Assert.Equal(z, big.position.z);
		Engine.Frames(40);
		Assert.True(big.position.z < z);
		Assert.Empty(Engine.s_listException);
	}

	[Fact]
	public void AchievementListStopsUnderAFingerThatRests()
	{
		TestEnv.Fresh();
		Player.Tables.Register();
		new GameObject("AchievementManager").AddComponent<AchievementManager>();
		GameObject popup = (GameObject)Object.Instantiate(Resources.Load("Common/PopUp/Select/Achievement"));
		Engine.Step();
		Transform list = popup.transform.Find("ControlAchievement");
		// A drag up, then the finger put down again and held still.
		Input.Drag(new Vector2(480f, 200f), new Vector2(0f, 60f), 10);
		Input.Hold(new Vector2(480f, 260f), 40);
		Engine.Frames(20);
		float fY = list.localPosition.y;
		// The list has moved up past 70 and stays there while the finger rests.
		Assert.True(fY > 70f);
		Engine.Frames(10);
		Assert.Equal(fY, list.localPosition.y);
		Assert.Empty(Engine.s_listException);
	}
}
