// Stand-in for the Unity project's scenes and prefabs, which are not here: the two minimal tables the
// engine stand-in builds them from. A scene entry makes the scene's root objects with the scripts that
// drive it, the tags, the Inspector fields the scripts need, the buttons they check by name and the
// events of the animation clips that call scripts; a prefab entry does the same for a path
// Resources.Load loads. Everything else the scripts look up by name is a blank placeholder the engine
// makes on lookup. Children made here with Child are such placeholders too (Transform.Find makes
// them), so they get whatever engine component is asked of them.
// Paths under "Tables/" are Inspector references to prefabs; the scripts never load them by path.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static class Tables
	{
		// The logo scene that holds GameLogo; the engine loads it first.
		public const string FIRST_SCENE = "Logo";

		// The guns that use the shotgun script (FpsManagerScript picks the shotgun crosshair for these).
		static readonly string[] s_arrShotGun = { "M870", "SPAS-12", "M1014" };

		public static void Register()
		{
			Engine.RegisterScene(FIRST_SCENE, BuildLogo);
			Engine.RegisterScene("Load", BuildLoad);
			Engine.RegisterScene(GameSetting.S_TITLE, BuildTitle);
			Engine.RegisterScene(GameSetting.S_SELECT, BuildSelect);
			Engine.RegisterScene(GameSetting.S_MISSION, BuildMission);
			Engine.RegisterScene(GameSetting.S_GAME, BuildGame);
			Engine.RegisterScene(GameSetting.S_RESULT, BuildResult);
			Engine.RegisterScene(GameSetting.S_RESULTHELLAGATE, BuildResultHellGate);
			Engine.RegisterScene(GameSetting.S_STORE, BuildStore);
			Engine.RegisterScene("Equipment", BuildEquipment);

			RegisterGuns();
			RegisterZombies();
			RegisterGamePrefabs();
			RegisterPopUps();
			RegisterInspectorPrefabs();
		}

		#region Helpers
		// A child placeholder (made by Transform.Find when missing); path parts are split at '/'.
		static GameObject Child(GameObject parent, string name)
		{
			return parent.transform.Find(name).gameObject;
		}

		static void Buttons(GameObject parent, params string[] names)
		{
			foreach (string name in names) Child(parent, name);
		}

		static GameObject[] Children(GameObject parent, params string[] names)
		{
			GameObject[] arr = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++) arr[i] = Child(parent, names[i]);
			return arr;
		}

		static GameObject[] Numbered(GameObject parent, string prefix, int count)
		{
			GameObject[] arr = new GameObject[count];
			for (int i = 0; i < count; i++) arr[i] = Child(parent, prefix + (i + 1).ToString());
			return arr;
		}

		// A prefab the Inspector points at: the asset Resources.Load gives for the path.
		static GameObject Asset(string path)
		{
			return (GameObject)Resources.Load(path);
		}

		// Sound arrays the scripts index into; a clip per slot.
		static AudioClip[] Clips(int count)
		{
			AudioClip[] arr = new AudioClip[count];
			for (int i = 0; i < count; i++) arr[i] = new AudioClip { name = "Clip" + i.ToString() };
			return arr;
		}

		// A page indicator bar (BarScrollScript) with one text and one bar entry a page.
		static GameObject BarScroll(GameObject parent, int pages)
		{
			GameObject bar = Child(parent, "Bar_scroll");
			BarScrollScript s = bar.AddComponent<BarScrollScript>();
			s.m_arrTextScroll = Numbered(bar, "Text_Scroll", pages);
			s.m_arrOnBarScroll = Numbered(bar, "OnBar_Scroll", pages);
			return bar;
		}

		// The menu bar of the select, mission and hell gate screens (SelectMenuScript); it tells
		// objManager SetScript.
		static GameObject MenuBar(GameObject parent, GameObject objManager)
		{
			GameObject bar = Child(parent, "bar");
			bar.AddComponent<SelectMenuScript>().m_objManager = objManager;
			Buttons(bar, "UI_bar_set", "UI_bar_stat");
			return bar;
		}

		// Name and tier of every gun in the gun data (Scripts/Gun), as GunManager reads them.
		static List<string[]> Guns()
		{
			List<string[]> list = new List<string[]>();
			TinyXmlReader xml = new TinyXmlReader(((TextAsset)Resources.Load("Scripts/Gun")).text);
			while (xml.Read())
			{
				if (xml.tagName != "Gun" || !xml.isOpeningTag) continue;
				string[] gun = { string.Empty, "0" };
				while (xml.Read("Gun"))
				{
					if (xml.tagName == "name" && xml.isOpeningTag) gun[0] = xml.content;
					if (xml.tagName == "Tier" && xml.isOpeningTag) gun[1] = xml.content;
				}
				list.Add(gun);
			}
			return list;
		}

		static GameObject PopUp(GameObject root, params string[] buttons)
		{
			Buttons(root, buttons);
			return root;
		}

		// An event of the clip named strClip on go's animation: the function is sent to go's
		// scripts when the clip's time passes fTime (clips last half a second).
		static void ClipEvent(GameObject go, string strClip, string strFunction, float fTime)
		{
			go.animation[strClip].clip.AddEvent(new AnimationEvent { functionName = strFunction, time = fTime });
		}
		#endregion

		#region Scenes
		static void BuildLogo()
		{
			new GameObject("GameLogo").AddComponent<GameLogo>();
		}

		// Start-up: Orientation (settings, plug-ins, version check, then Title) and the billing
		// listener; both stay for the whole run.
		static void BuildLoad()
		{
			new GameObject("Orientation").AddComponent<Orientation>();
			new GameObject("EventListener").AddComponent<EventListenerScript>();
		}

		static void BuildTitle()
		{
			GameObject title = new GameObject("Title");
			TitleScript s = title.AddComponent<TitleScript>();
			s.m_objBadge = Child(title, "BadgePosition");
			s.m_objFeedBonus = Asset("Tables/FeedBonus");
			Buttons(title, "btnCampaignMode", "btnSurvivalMode", "btnStore", "title_leaderboards", "btnDailyMission",
				"title_Notice", "title_Facebook", "UI_sim_option", "Test");
			// The daily-mission button shows the next reward for today's kills.
			Child(title, "btnDailyMission").AddComponent<DailyMissionTitleScript>();
		}

		// The objective pages move sideways under SelectManager; each gun page holds its guns (tag
		// Ui_Gun), named as the gun data names them.
		static void BuildSelect()
		{
			GameObject manager = new GameObject("SelectManager");
			SelectManagerScript s = manager.AddComponent<SelectManagerScript>();
			s.m_arrsndSelect = Clips(GameSetting.MAX_SET);
			MenuBar(manager, manager);
			BarScroll(manager, 6);
			Buttons(manager, "Quit");
			foreach (string[] gun in Guns())
			{
				GameObject page = Child(manager, "page_gun0" + (int.Parse(gun[1]) + 1).ToString());
				GameObject objGun = Child(page, gun[0]);
				objGun.tag = "Ui_Gun";
				objGun.AddComponent<SelectGunScript>();
				// The gun's picture: blinks for a new gun and takes the chosen colour.
				GameObject objPicture = Child(objGun, gun[0]);
				objPicture.AddComponent<SelectSmallGunScript>();
				objPicture.AddComponent<SimGunScript>();
			}
		}

		static void BuildMission()
		{
			GameObject manager = new GameObject("MissionManager");
			MissionManagerScript s = manager.AddComponent<MissionManagerScript>();
			s.m_objSmallItem = Asset("Tables/SmallItem");
			s.m_objBar = MenuBar(manager, manager);
			s.m_objBar.AddComponent<UiBarUpDownScript>();
			s.m_objBarScroll = BarScroll(manager, 3);
			s.m_objMissionCleared = Asset("Tables/MissionCleared");
			s.m_objMissionPlay = Asset("Tables/MissionPlay");
			s.m_objLock = Asset("Tables/Lock");
			Buttons(manager, "UI_mission_quit", "Tutorial", "HellRank");
		}

		// The player's camera carries FpsManagerScript and the blood overlays; the UI camera the HUD
		// and its buttons (made on lookup by UiScript); the zombies live under ZombieManager.
		static void BuildGame()
		{
			GameObject player = new GameObject("Main Camera");
			player.tag = "MainCamera";
			GameObject ui = new GameObject("UiCamera");
			GameObject manager = new GameObject("ZombieManager");

			FpsManagerScript fps = player.AddComponent<FpsManagerScript>();
			fps.UiCamera = ui.GetComponent<Camera>();
			fps.CrossHair = Asset("Tables/CrossHair");
			fps.CrossHair_ShotGun = Asset("Tables/CrossHair_ShotGun");
			fps.m_objEnd = Child(ui, "End");
			fps.m_objReload = Child(ui, "Reload_Empty");
			fps.m_objTxtUpgrade = Asset("Tables/TxtUpgrade");
			fps.sndMissionStart = Clips(3);
			fps.m_arrHellGateStart = Clips(3);
			fps.m_sndHellGate = Clips(3);
			foreach (string blood in new[] { "Blood", "Blood_left", "Blood_right", "Blood_down", "Blood_up", "Blood_bat", "Blood_dog" })
				Child(player, blood).AddComponent<BloodScript>().m_fWaitTime = 1f;

			UiScript uiScript = ui.AddComponent<UiScript>();
			uiScript.m_objSmallItem = Asset("Tables/SmallItem");
			uiScript.m_arrBossGauge = Children(ui, "BossGuage");
			uiScript.m_objKillInfo = Child(ui, "KillInfo");
			uiScript.m_objFire = Child(ui, "Fire");
			uiScript.m_gObjNonReload = Children(ui, "reload", "reload/ReloadIcon", "reload/txtReload", "reload/txtShell",
				"reload/txtShellSlash", "reload/txtTotalShell", "reload/BulletIcon");
			ui.AddComponent<BackSoundScript>();

			ZombieManagerScript zombies = manager.AddComponent<ZombieManagerScript>();
			zombies.m_objGameManager = player;
			zombies.m_objUicamera = ui;
			zombies.m_TxtNumTotalKill = Child(ui, "txtNumTotalKill");
			zombies.m_objEffBomb = Asset("Tables/EffBomb");
			// Only the second reference item is spawned (a supply carrier each hell gate wave).
			zombies.arrRefItem = new[] { null, Asset("Tables/SupplyZombie") };
		}

		static void BuildResult()
		{
			GameObject result = new GameObject("Result");
			ResultManagerScript s = result.AddComponent<ResultManagerScript>();
			s.m_arrGrade = Clips(5);
			s.m_objSmallItem = Asset("Tables/SmallItem");
			s.m_objFeedBonus = Asset("Tables/FeedBonus");
			// The results slide in ("UI_result", also the default clip), then the exp gauge fills.
			ClipEvent(result, "UI_result", "StartGaugeAnimation", 0.5f);
			Buttons(result, "Result_Bar_Lower/Restart", "Result_Bar_Lower/Quit", "Result_Bar_Lower/Next");
		}

		static void BuildResultHellGate()
		{
			GameObject result = new GameObject("ResultHellGate");
			ResultHellGateScript s = result.AddComponent<ResultHellGateScript>();
			s.RANK = Asset("Tables/Rank");
			s.m_objFeedBonus = Asset("Tables/FeedBonus");
			// At the end of the slide-in (also the default clip) the exp gauge fills and the
			// screen turns on with its resting clip.
			ClipEvent(result, "UI_resulthellgate", "StartGaugeAnimation", 0.5f);
			ClipEvent(result, "UI_resulthellgate", "LateSetPopUp", 0.5f);
			Buttons(result, "Bar_Lower/Revenge", "Bar_Lower/Quit", "Bar_Lower/LeaderBoard", "Bar_Lower/Berserk",
				"back1/Btn_ShowOff");
		}

		static void BuildStore()
		{
			GameObject store = new GameObject("Store");
			StoreManagerScript s = store.AddComponent<StoreManagerScript>();
			s.m_cCamera = Child(store, "Camera").GetComponent<Camera>();
			s.m_objSlot = Asset("Tables/StoreSlot");
			s.m_objSmallItem = Asset("Tables/SmallItem");
			GameObject ui = new GameObject("StoreUi");
			s.m_objBarScroll = BarScroll(ui, 12);
			Buttons(ui, "Arrow_Left", "Arrow_Right", "Revenge", "Quit");
		}

		// NGUI's equipment example, no scene of the game: an item database, a character that
		// equips two items at start, a button that equips a random item on a click, and a slot for
		// each kind of item the database holds.
		static void BuildEquipment()
		{
			InvDatabase db = new GameObject("ItemDatabase").AddComponent<InvDatabase>();
			db.items.Add(new InvBaseItem { id16 = 0, name = "Sword", slot = InvBaseItem.Slot.Weapon });
			db.items.Add(new InvBaseItem { id16 = 1, name = "Buckler", slot = InvBaseItem.Slot.Shield });
			db.items.Add(new InvBaseItem { id16 = 2, name = "Axe", slot = InvBaseItem.Slot.Weapon });
			db.items.Add(new InvBaseItem { id16 = 3, name = "Tower Shield", slot = InvBaseItem.Slot.Shield });
			GameObject character = new GameObject("Character");
			InvEquipment equipment = character.AddComponent<InvEquipment>();
			character.AddComponent<EquipItems>().itemIDs = new[] { 2, 3 };
			new GameObject("EquipRandom").AddComponent<EquipRandomItem>().equipment = equipment;
			foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield })
			{
				UIEquipmentSlot s = Child(character, slot.ToString()).AddComponent<UIEquipmentSlot>();
				s.equipment = equipment;
				s.slot = slot;
			}
		}
		#endregion

		#region Prefabs
		// Game/Guns/<name> is the gun in the player's hands; Sim_Guns/<name> its small picture.
		static void RegisterGuns()
		{
			foreach (string[] gun in Guns())
			{
				bool bShotGun = Array.IndexOf(s_arrShotGun, gun[0]) >= 0;
				Engine.RegisterPrefab("Game/Guns/" + gun[0], root =>
				{
					GunScript s = bShotGun ? root.AddComponent<ShotGunScript>() : root.AddComponent<GunScript>();
					s.objGun = Child(root, "Gun");
					s.aniFire = Child(root, "Fire").GetComponent<Animation>();
					s.strReady = "Ready";
					s.strShot = "Shot";
					s.strReload = "Reload";
					// The fire and reload clips end back at the ready pose, through the relay on
					// the gun's model.
					s.objGun.AddComponent<GunAnimationScript>();
					ClipEvent(s.objGun, s.strShot, "DefaultAnimation", 0.5f);
					ClipEvent(s.objGun, s.strReload, "DefaultAnimation", 0.5f);
				});
				Engine.RegisterPrefab("Sim_Guns/" + gun[0], root => root.AddComponent<SelectSmallGunScript>());
			}
		}

		// Game/ZombieTest/Group<g>/Zombie<id> for every group and id the stage scripts name; the
		// script follows the group (ZOMBIEGROUP), group 0 id 7 is the bomb zombie, group 9 the
		// tutorial's.
		static void RegisterZombies()
		{
			RegisterZombie(0, 1, typeof(ZombieScript));
			RegisterZombie(0, 2, typeof(ZombieScript));
			RegisterZombie(0, 3, typeof(ZombieScript));
			RegisterZombie(0, 4, typeof(ZombieScript));
			RegisterZombie(0, 5, typeof(ZombieScript));
			RegisterZombie(0, 6, typeof(ZombieScript));
			RegisterZombie(0, 7, typeof(ZombieBombScript));
			RegisterZombie(0, 8, typeof(ZombieScript));
			RegisterZombie(1, 1, typeof(ZombieScript));
			RegisterZombie(2, 1, typeof(ZombieScript));
			RegisterZombie(3, 1, typeof(ZombieThrowScript));
			RegisterZombie(4, 1, typeof(ZombieBatScript));
			RegisterZombie(5, 1, typeof(ZombieBossBigScript));
			RegisterZombie(6, 1, typeof(ZombieSmallScript));
			RegisterZombie(7, 1, typeof(ZombieRespawnScript));
			RegisterZombie(8, 1, typeof(ZombieBubbleScript));
			RegisterZombie(8, 2, typeof(ZombieBubbleScript));
			RegisterZombie(9, 1, typeof(ZombieTutorialScript));
		}

		static void RegisterZombie(int iGroup, int iId, Type type)
		{
			Engine.RegisterPrefab("Game/ZombieTest/Group" + iGroup.ToString() + "/Zombie" + iId.ToString(), root =>
			{
				root.tag = type == typeof(ZombieBubbleScript) ? "Bubble" : "Enemy";
				// Zombies spawn at the prefab's depth and walk toward END_ZOMBIE_LINE (3 to 9); the
				// tutorial shows its boss at the same depth.
				root.transform.position = new Vector3(0f, 0f, 14f);
				Child(root, "Head").tag = "EnemyHead";
				ZombieScript s = (ZombieScript)root.AddComponent(type);
				s.m_sprite = Child(root, "Body").GetComponent<Sprite>();
				s.m_strAniDefault = "Default";
				s.m_strAniAttack = "Attack";
				s.m_strAniMove = "Move";
				s.m_strAniHeadShotDie = "HeadShotDie";
				s.m_strAniJump = new[] { "Jump" };
				s.m_strAniDie = new[] { "Die" };
				s.m_arrSndJump = new AudioClip[0];
				// The blow lands half-way through the attack clip; the thrower throws instead.
				ClipEvent(root, s.m_strAniAttack, type == typeof(ZombieThrowScript) ? "Throw" : "AttackUser", 0.25f);
				// What a zombie keeps when it is spawned without the info data (the boss's
				// summons): the basic zombie's walk, speed, energy and attack.
				s.m_iTempMove = (int)ZOMBIE_MOVE.MOVE_BASE;
				s.m_fTempSpeed = 1f;
				s.Energy = 100f;
				s.m_fAttackTime = 2f;
				s.m_fAttackDamage = 5f;
				if (s is ZombieThrowScript)
				{
					((ZombieThrowScript)s).m_objWeapon = Asset("Tables/Weapon");
					((ZombieThrowScript)s).m_fTargetAttackTime = 3f;
				}
				if (s is ZombieRespawnScript)
				{
					// The big zombie drops small ones once it passes z 12, stands still through its
					// clip, and walks on at the clip's end.
					ZombieRespawnScript big = (ZombieRespawnScript)s;
					big.m_objRespawnZombie = Asset("Game/ZombieTest/Group6/Zombie1");
					big.m_iCount = 3;
					big.m_fRespawnZ = 12f;
					big.m_strRespawn = "Respawn";
					big.m_strTargetRespawn = "Move";
					ClipEvent(root, big.m_strRespawn, "CompleteRespawn", 0.5f);
				}
				if (s is ZombieBossBigScript)
				{
					ZombieBossBigScript boss = (ZombieBossBigScript)s;
					boss.m_objWeakPoint = Asset("Tables/WeakPoint");
					boss.m_strAniFail = "Fail";
					boss.m_arrRespawn10 = new[] { Asset("Game/ZombieTest/Group0/Zombie1") };
					boss.m_arrRespawn20 = new[] { Asset("Game/ZombieTest/Group0/Zombie1") };
					boss.m_arrRespawn30 = new[] { Asset("Game/ZombieTest/Group0/Zombie1") };
					boss.m_arrBossIn = Clips(1);
					boss.m_arrBossOut = Clips(1);
				}
				if (s is ZombieSmallScript) ((ZombieSmallScript)s).m_arrSndDogDie = Clips(1);
				if (s is ZombieBubbleScript)
				{
					ZombieBubbleScript bubble = (ZombieBubbleScript)s;
					bubble.m_strAniPop = "Pop";
					bubble.m_strAniDrop = "Drop";
					bubble.m_strAniRun = "Run";
					bubble.m_strAniBounce = "Bounce";
				}
			});
		}

		static void RegisterGamePrefabs()
		{
			// The stamina counter the menu bars and message boxes show.
			Engine.RegisterPrefab("Common/Stamina", root =>
			{
				UiStaminaScript s = root.AddComponent<UiStaminaScript>();
				s.m_tTextMin = Child(root, "Text_Min").GetComponent<TextMesh>();
				s.m_tTextStamina = Child(root, "Text_Stamina").GetComponent<TextMesh>();
			});
			// GunScript moves the hit effect's first child.
			Engine.RegisterPrefab("Game/ZombieDamage2", root => Child(root, "Effect"));
			// The game-over board plays its clip by itself; a new best score sounds half-way, and
			// at the end it moves on to the hell gate results.
			Engine.RegisterPrefab("Game/HellGateOver", root =>
			{
				root.AddComponent<HellGateOverScript>();
				root.animation.clip = root.animation["HellGateOver"].clip;
				ClipEvent(root, "HellGateOver", "PlayNewHightSound", 0.25f);
				ClipEvent(root, "HellGateOver", "SetPopUp", 0.5f);
			});
			// The game-over board: FailedScript waits for its clip, which Unity plays by itself.
			Engine.RegisterPrefab("Game/Failed/Failed", root => root.animation.clip = root.animation["Failed"].clip);
		}

		static void RegisterPopUps()
		{
			Engine.RegisterPrefab("Common/PopUp/Common/Option", root =>
			{
				OptionScript s = root.AddComponent<OptionScript>();
				GameObject general = Child(root, "General");
				GameObject ingame = Child(root, "Ingame");
				s.m_arrSound = OptionButtons(general, "UI_popup_SoundOff2", "UI_popup_SoundOn2");
				s.m_arrGameVibration = OptionButtons(ingame, "UI_popup_GameVibrationOff2", "UI_popup_GameVibrationOn2");
				s.m_arrGameHandle = OptionButtons(ingame, "UI_popup_HandlerLeft2", "UI_popup_HandlerRight2");
				s.m_arrGameVibrationReload = OptionButtons(ingame, "UI_popup_ReloadOff2", "UI_popup_ReloadOn2");
				// The sensitivity knob follows a drag on it (tag Scroll); it rests mid-track (147 to 307),
				// where the default 4.5 maps.
				GameObject knob = Child(ingame, "UI_popup_scrollbar_Control");
				knob.tag = "Scroll";
				knob.transform.localPosition = new Vector3(227f, 0f, 0f);
				PopUp(root, "UI_popup_quit", "UI_popup_Language", "UI_popup_Feed");
			});
			Engine.RegisterPrefab("Common/PopUp/Select/Profile", root =>
			{
				MyInfoScript s = root.AddComponent<MyInfoScript>();
				s.m_objPlayerLv = Child(root, "PlayerLv");
				s.m_arrACT = Numbered(root, "Act", 5);
				s.m_objSmallItem = Asset("Tables/SmallItem");
				PopUp(root, "UI_popup_Info_quit", "UI_popup_Achievement", "UI_popup_PlayerStats");
			});
			Engine.RegisterPrefab("Common/PopUp/Select/WeaponINfo", root => PopUp(root, "UI_popup_WeaponInfo_quit").AddComponent<WeaponInfoScript>());
			Engine.RegisterPrefab("Common/PopUp/Select/Achievement", root =>
			{
				PopUpAchievementScript s = root.AddComponent<PopUpAchievementScript>();
				s.OBJACHIEVEMENTTYPE1 = Asset("Tables/AchievementType1");
				s.OBJACHIEVEMENTTYPE2 = Asset("Tables/AchievementType2");
				s.OBJACHIEVEMENTTYPE3 = Asset("Tables/AchievementType3");
				PopUp(root, "UI_popup_quit");
			});
			Engine.RegisterPrefab("Common/PopUp/Select/WeaponPopUp", root =>
			{
				root.AddComponent<SelectGunInformationScript>();
				PopUp(root, "UI_popup_Weapon_quit", "UI_popup_decal", "UI_popup_Weapon_info", "WeaponBar_Menu/Play/UI_popup_play",
					"WeaponBar_Menu/Buy/UI_popup_unlock");
			});
			Engine.RegisterPrefab("Common/PopUp/Select/WeaponColor", root => PopUp(root, "UI_popup_Decal_quit").AddComponent<DecalControlScript>());
			Engine.RegisterPrefab("Common/PopUp/Result/MedalPopUp", root => SocialFeed(root.AddComponent<PopUpMedalScript>()));
			Engine.RegisterPrefab("Common/PopUp/Result/GunUpgrade", root => SocialFeed(root.AddComponent<ResultLevelUpScript>()));
			Engine.RegisterPrefab("Common/Popup/Result/GradeUpgrade", root => SocialFeed(root.AddComponent<GradePopUpScript>()));
			Engine.RegisterPrefab("Common/Popup/Store/BulletTime", root => PopUp(root, "Cancel", "Charge").AddComponent<PopUpBlitTimeScript>());
			Engine.RegisterPrefab("Common/Popup/Store/Gp", root => PopUp(root, "Cancel").AddComponent<PopUpGpScript>());
			Engine.RegisterPrefab("Common/Popup/Store/Grenade", root => PopUp(root, "Cancel", "Charge").AddComponent<PopUpGrenadeScript>());
			Engine.RegisterPrefab("Common/Popup/Store/Stamina", root => PopUp(root, "Cancel", "Charge").AddComponent<PopUpStaminaScript>());
			Engine.RegisterPrefab("Common/Popup/Game/PauseMenu", root =>
			{
				PauseScript s = root.AddComponent<PauseScript>();
				s.m_arrSound = Children(root, "Icon_SoundOff", "Icon_SoundOn");
				PopUp(root, "UI_pause_restart", "UI_pause_mission", "UI_pause_resume", "UI_pause_option", "UI_pause_soundoff");
			});
			Engine.RegisterPrefab("Common/PopUp/Select/DailyMission", root => PopUp(root, "Ok").AddComponent<DailyMissionScript>());
			// The kill reward slot and the streak slot tell the pop-up (EndAnimation, EndReward) when
			// their clips end.
			Engine.RegisterPrefab("Common/PopUp/Select/DailyMissionPopUp", root =>
			{
				PopUp(root, "Ok").AddComponent<DailyMissionPopUpScript>();
				GameObject slot = Child(root, "SlotReward");
				slot.AddComponent<DailyMissionSlotRewardScript>();
				ClipEvent(slot, "UI_dailymission_reward", "EndAnimation", 0.5f);
				slot = Child(root, "SlotReward_10");
				slot.AddComponent<DailyMissionSlotRewardScript>();
				ClipEvent(slot, "UI_dailymission_reward_10", "EndAnimation", 0.5f);
				ClipEvent(slot, "UI_dailymission_reward_20", "EndAnimation", 0.5f);
			});
			Engine.RegisterPrefab("Common/PopUp/HellGate/DailyBuffPopUp", root => PopUp(root, "Ok").AddComponent<PopUpSurvivalDailyScript>());
			Engine.RegisterPrefab("Common/PopUp/Common/SmallObjective", root => root.AddComponent<AddObjectiveScript>());
			Engine.RegisterPrefab("Common/PopUp/UI_MessageBox", root => PopUp(root, "Ok", "buy", "Later").AddComponent<PopUpScript>());
			Engine.RegisterPrefab("Common/Popup/Common/RateBox", root => PopUp(root, "Rate", "Cancel").AddComponent<RatePopUpScript>());
			Engine.RegisterPrefab("Common/Popup/Result/Supplies", root => SocialFeed(root.AddComponent<SupplyPopUpScript>()));
			Engine.RegisterPrefab("Common/Popup/Result/GameTip", root => PopUp(root, "Ok").AddComponent<GameTipScript>());
			Engine.RegisterPrefab("Common/PopUp/Select/UI_updatenews", root => PopUp(root, "Ok").AddComponent<PopUpUpdateNewsScript>());
			Engine.RegisterPrefab("Common/PopUp/UI_AppAD", root => PopUp(root, "UI_ADClose", "TextureAppAD").AddComponent<PopUpAppADScript>());
			Engine.RegisterPrefab("Common/PopUp/ZooZooBubbleEvent", root => PopUp(root, "UI_ADClose", "TextureAppAD").AddComponent<PopUpZooZooBubbleADScript>());
			Engine.RegisterPrefab("Common/Popup/Select/HellGate", root =>
			{
				root.AddComponent<HellGateScript>();
				MenuBar(root, root);
				PopUp(root, "Quit", "btn_WeeklyRank", "HellgateNormalMode", "HellgateNightmareMode", "HellgateHellMode",
					"HellgateInfernoMode");
			});
			Engine.RegisterPrefab("Common/Popup/Select/Rank_Survival", root =>
			{
				root.AddComponent<RankSurvivalScript>().RANK = Asset("Tables/Rank");
				PopUp(root, "Quit", "Btn_ShowOff");
			});
			Engine.RegisterPrefab("Common/Popup/HellGate/Berserk", root => PopUp(root, "Quit", "Charge").AddComponent<PopUpHellGateUpgradeScript>());
			Engine.RegisterPrefab("Common/Popup/Game/EndPopUp", root => root.AddComponent<EndScript>());
			Engine.RegisterPrefab("Common/Popup/Game/ViewMissionPopUp", root => root.AddComponent<ViewMissionScript>());
			Engine.RegisterPrefab("Common/Popup/Game/ControlSensitivity", root =>
			{
				PopUp(root, "Done").AddComponent<ControlSensitivityScript>();
				Child(root, "Control/UI_popup_scrollbar_Control").tag = "Scroll";
			});
			Engine.RegisterPrefab("Common/Popup/Game/Tutorial", root =>
			{
				TutorialScript s = root.AddComponent<TutorialScript>();
				s.m_oBossIntro = Asset("Tables/BossIntro");
				s.m_txtTurorial = Child(root, "Text_Tutorial").GetComponent<ExText>();
				s.m_sndTutorialStart = Clips(3);
				s.m_sndTutorialMove = Clips(2);
				s.m_sndTutorialShot = Clips(2);
				s.m_sndTutorialReaction = Clips(2);
				PopUp(root, "Quit");
			});
			Engine.RegisterPrefab("Common/Popup/Game/Alert", root => root.AddComponent<AlertScript>().m_sndAlert = Clips(1));
			Engine.RegisterPrefab("Common/Popup/Game/FailPopUp", root => root.AddComponent<FailedScript>());
			Engine.RegisterPrefab("Common/Popup/Result/HellGateReward", root =>
			{
				HellGateRewardScript s = root.AddComponent<HellGateRewardScript>();
				s.m_objSmallItem = Asset("Tables/SmallItem");
				SocialFeed(s);
			});
			Engine.RegisterPrefab("Common/Popup/Result/TrophyPopUp", root => SocialFeed(root.AddComponent<PopUpTrophyScript>()));
			Engine.RegisterPrefab("Common/Popup/Result/AchievementReward", root => SocialFeed(root.AddComponent<AchievementPopUpScript>()));
			Engine.RegisterPrefab("Common/Popup/Common/Test", root => root.AddComponent<TestSceneScript>());
			Engine.RegisterPrefab("Common/PopUp/UI_ActSelect", root => PopUp(root, "Cancel").AddComponent<PopUpActSelectScript>());
			Engine.RegisterPrefab("Common/PopUp/UI_ActMedal", root => PopUp(root, "Cancel").AddComponent<PopUpProfileMedalScript>());
			Engine.RegisterPrefab("Common/PopUp/Common/MyInfo", root => PopUp(root, "Ok").AddComponent<PopUpUserInfoScript>());
			Engine.RegisterPrefab("Common/PopUp/TrophyListPopUp", root =>
			{
				root.AddComponent<PopUpTrophyListScript>().m_objBarScroll = BarScroll(root, 2);
				PopUp(root, "UI_popup_Info_quit");
			});
			Engine.RegisterPrefab("Common/Popup/Result/StageClearGuide", root => PopUp(root, "Ok").AddComponent<StageClearGuideScript>());
			Engine.RegisterPrefab("Common/Popup/UI_StaminaInfo", root => PopUp(root, "Ok").AddComponent<PopUpIndicateStaminaScript>());
			Engine.RegisterPrefab("Common/Popup/StartBonus", root => PopUp(root, "Ok").AddComponent<PopUpStartBonusScript>());
			Engine.RegisterPrefab("Common/Popup/Result/MedalSupplyPopUp", root => SocialFeed(root.AddComponent<PopupMedalSupplyScript>()));
			Engine.RegisterPrefab("Common/Popup/HellGate/Gun_CheckList_UI", root => PopUp(root, "UI_popup_Info_quit", "btnHellGateEnter").AddComponent<PopUpGunListScript>());
			Engine.RegisterPrefab("Common/Popup/Result/Gun_Unlock", root =>
			{
				root.AddComponent<GunUnlockScript>().UNLOCKGUN = Asset("Tables/UnlockGun");
				PopUp(root, "BTN_Cancel", "BTN_Select");
			});
			foreach (string guide in new[] { "BatZombieGuide", "BossGuide", "BumbZombieGuide", "DogZombieGuide", "ShieldZombieGuide",
				"SpeedchangeZombieGuide", "ThrowZombieGuide", "JumpZombieGuide", "MoveChangeZombieGuide", "OneJumpZombieGuide" })
				Engine.RegisterPrefab("Common/PopUp/Game/" + guide, root =>
				{
					// The first guide clip hands over to the second at its end.
					PopUp(root, "Ok").AddComponent<PopUpGuideScript>().m_arrAni = new[] { "Guide1", "Guide2" };
					ClipEvent(root, "Guide1", "NextAni", 0.5f);
				});
		}

		// The pop-ups that share to Facebook and Twitter show the feed bonus when a share completes.
		static void SocialFeed(CommonSocialFeedScript s)
		{
			s.m_objFeedBonus = Asset("Tables/FeedBonus");
		}

		// OptionScript.SetButton: [0] and [1] the off and on labels (the buttons tapped), [2] and [3]
		// their indicators.
		static GameObject[] OptionButtons(GameObject page, string strOff, string strOn)
		{
			GameObject[] arr = Children(page, strOff, strOn, strOff + "_Indicator", strOn + "_Indicator");
			arr[0].AddComponent<ExText>();
			arr[1].AddComponent<ExText>();
			return arr;
		}

		// Prefabs the scene and prefab entries above point at that carry scripts.
		static void RegisterInspectorPrefabs()
		{
			Engine.RegisterPrefab("Tables/CrossHair", root => root.AddComponent<CrossHairScript>());
			Engine.RegisterPrefab("Tables/CrossHair_ShotGun", root => root.AddComponent<CrossHairScript>());
			Engine.RegisterPrefab("Tables/MissionCleared", root => { root.tag = "MissionSlot"; root.AddComponent<MissionScript>(); });
			Engine.RegisterPrefab("Tables/MissionPlay", root => { root.tag = "MissionSlot"; root.AddComponent<MissionScript>(); });
			// The boss's weak point, a child of the boss: a shot on it is a head shot on the boss.
			Engine.RegisterPrefab("Tables/WeakPoint", root => root.tag = "EnemyHead");
			Engine.RegisterPrefab("Tables/Weapon", root => { root.tag = "Weapon"; root.AddComponent<WeaponScript>(); });
			// The supply carrier drops its health item (ItemScript) when it is hit; both take a shot
			// as Weapon targets do (GunScript sends them Damage).
			Engine.RegisterPrefab("Tables/SupplyZombie", root =>
			{
				root.tag = "Weapon";
				ZombieSupplyScript s = root.AddComponent<ZombieSupplyScript>();
				s.m_strAniDie = new[] { "Die" };
				s.m_gItem = Child(root, "Item");
				s.m_gItem.tag = "Weapon";
				s.m_gItem.AddComponent<ItemScript>();
			});
		}
		#endregion
	}
}
