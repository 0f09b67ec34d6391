using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The game's jobs, each played through the player as a user plays it: taps, aims, touches and drags,
// then what the screen shows (dump, scene), what is kept (PlayerPrefs.json) and what the server keeps.
public class JobTests
{
	static readonly string[] TITLE = { "frames 400", "tap UI_ADClose", "tap Ok", "frames 30" };
	static readonly string[] SELECT = TITLE.Concat(new[] { "tap btnCampaignMode", "frames 30", "tap Act1", "frames 100" }).ToArray();
	static readonly string[] MISSION = SELECT.Concat(new[] { "tap M1911", "frames 30", "tap UI_popup_play", "frames 30",
		"tap UI_popup_WeaponInfo_quit", "frames 100" }).ToArray();
	// Stage 1 of act 1: past the sensitivity pop-up, the six zombies come in two waves.
	static readonly string[] STAGE = MISSION.Concat(new[] { "tap MissionPlay(Clone)", "frames 200", "tap Done", "tap Done", "frames 120" }).ToArray();
	// Three head shots kill a zombie; the magazine holds three kills, then a reload.
	static readonly string[] THREE_KILLS = { "aim Head", "touch 700 300 55", "frames 70", "aim Head", "touch 700 300 55", "frames 70",
		"aim Head", "touch 700 300 55", "frames 70" };
	static readonly string[] CLEARED = STAGE.Concat(THREE_KILLS).Concat(new[] { "tap reload", "frames 120" }).Concat(THREE_KILLS)
		.Concat(new[] { "frames 300", "dump", "tap Ok" }).ToArray();

	// The player run as a user does, with no error from the scripts.
	static string Play(string folder, params string[] commands)
	{
		string output = PlayerTests.Play(folder, commands);
		Assert.DoesNotContain("Error:", output);
		return output;
	}

	// A player back after the tutorial; with iTodayKill, the zombies killed so far today.
	static string Returning(int iTodayKill)
	{
		string folder = PlayerTests.NewFolder();
		PlayerPrefs.Folder = folder;
		PlayerPrefs.SetInt("CompleteTutorial", 1);
		PlayerPrefs.SetInt("MissionPlayCount", 2);
		PlayerPrefs.SetInt("Stamina", 5);
		if (iTodayKill > 0)
		{
			EncryptedPlayerPrefs.SetInt("TodayTotalKill", iTodayKill);
			EncryptedPlayerPrefs.SetInt("DailyQuestTime", int.Parse(DateTime.Now.ToString("yyyyMMdd")));
			EncryptedPlayerPrefs.SetInt("DailyQuestDayVaule", 1);
		}
		return folder;
	}

	static JsonElement Kept(string folder, string key)
	{
		return JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json"))).RootElement.GetProperty(key);
	}

	// An EncryptedPlayerPrefs value, as kept.
	static int Encrypted(string folder, string key)
	{
		return int.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Kept(folder, key).GetString())));
	}

	static string Last(string output, string from) { return output.Substring(output.LastIndexOf(from)); }

	[Fact]
	public void TitleShowsTheStartPopUpsAndClosesThem()
	{
		string output = Play(PlayerTests.NewFolder(), "frames 400", "dump", "tap UI_ADClose", "tap Ok", "frames 30", "dump");
		Assert.Contains("StartBonus(Clone)", output);
		string screen = Last(output, "scene Title");
		Assert.Contains("btnCampaignMode", screen);
		Assert.DoesNotContain("StartBonus(Clone)", screen);
		Assert.DoesNotContain("UI_AppAD(Clone)", screen);
	}

	[Fact]
	public void WeaponShopBuysAGunWithGp()
	{
		string folder = PlayerTests.NewFolder();
		string output = Play(folder, SELECT.Concat(new[] { "tap G18", "frames 30", "tap UI_popup_unlock", "frames 30", "dump" }).ToArray());
		Assert.Contains("Text_WeaponName \"G18\"", output);
		Assert.Contains("Text_NumUserMp \"28000\"", output);
		Assert.Equal(28000, Encrypted(folder, "Gp"));
	}

	[Fact]
	public void StorePurchaseStaysUnpaid()
	{
		string folder = PlayerTests.NewFolder();
		string output = Play(folder, TITLE.Concat(new[] { "tap btnStore", "frames 200", "tap Store_Buy", "frames 60", "dump" }).ToArray());
		Assert.Contains("scene store", output);
		Assert.Contains("Text_ItemName \"Iron Bullet\"", output);
		Assert.Equal(0, Encrypted(folder, "Item0_1Purchase"));
		Assert.Equal(30000, Encrypted(folder, "Gp"));
	}

	[Fact]
	public void CampaignStageClearedByShootingEndsInAResultWithGrade()
	{
		string folder = Returning(0);
		string output = Play(folder, CLEARED.Concat(new[] { "frames 60", "tap Quit", "frames 100", "dump" }).ToArray());
		string result = Last(output, "scene Result");
		Assert.Contains("Text_NumKills \"6\"", result);
		Assert.Contains("Text_NumGpPlus \"+400\"", result);
		// S grade, kept for the stage; the next stage opens on the mission screen.
		Assert.Equal(4, Kept(folder, "1Grade1").GetInt32());
		Assert.Contains("Text_NumArea \"2\"", Last(output, "scene mission"));
		// Bullet time: the five-head-shot combo's reward in the stage, kept, then the S grade's and ACT 1's.
		Assert.Equal(3, Encrypted(folder, "BlitTime"));
	}

	[Fact]
	public void CampaignStageFailsWhenZombiesWearTheGunDown()
	{
		string folder = Returning(0);
		string output = Play(folder, STAGE.Concat(new[] { "frames 900", "dump", "frames 490", "dump", "frames 110", "scene" }).ToArray());
		Assert.Matches("txtCurrentHp \"[1-9][0-9]?\"", output);
		// The game-over board plays before the store opens.
		Assert.Contains("Failed(Clone)", Last(output, "scene Game1"));
		Assert.EndsWith("store\nbye", output.Trim());
		Assert.Equal(1, Kept(folder, "MissionFailCount").GetInt32());
		Assert.DoesNotContain("1Grade1", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
	}

	[Fact]
	public void ResultGoesToTheStoreAndBackThenToTheNextStage()
	{
		string output = Play(Returning(0), CLEARED.Concat(new[] { "frames 60", "tap Store", "frames 100", "scene", "tap Quit", "frames 100", "scene",
			"tap Next", "frames 100", "dump" }).ToArray());
		Assert.Contains("tapped Store\nstore", output);
		Assert.Contains("tapped Quit\nResult", output);
		Assert.Contains("txtMission \"Special Stage\"", Last(output, "scene Game1"));
	}

	[Fact]
	public void HellGateEndsInItsResultWithTheScoreOnTheServer()
	{
		string folder = PlayerTests.NewFolder();
		// The app-ad data turns the title's ad off and the result's on.
		string strAdData = Path.Combine(folder, "server", "HalloweenAppAD", "HalloweenAD");
		Directory.CreateDirectory(strAdData);
		File.WriteAllText(Path.Combine(strAdData, "GoogleAppADData.xml"), "<AppAdDataList><AppAdData><Count>1</Count><State>false</State>"
			+ "<Sound>false</Sound><Link>market://a</Link></AppAdData><AppAdData><Count>1</Count><State>true</State><Sound>false</Sound>"
			+ "<Link>market://b</Link></AppAdData></AppAdDataList>");
		// The trophy list on its first page: a slow drag to the right stays there, one to the left
		// goes on to the second page.
		string output = Play(folder, TITLE.Concat(new[] { "tap btnSurvivalMode", "frames 100", "tap UI_Trophy", "frames 30",
			"drag 480 320 100 0 60", "frames 30", "dump", "drag 480 320 -100 0 60", "frames 30", "dump", "key Escape", "frames 10",
			"tap HellgateNormalMode", "frames 100",
			"tap btnHellGateEnter", "frames 500", "tap Bomb", "frames 1000", "dump", "tap UI_ADClose", "frames 30", "tap Berserk", "frames 60",
			"tap Berserk1", "tap Berserk1", "tap Quit", "frames 30", "dump" }).ToArray());
		string[] drags = output.Split("dragged");
		Assert.Contains("OnBar_Scroll1\n    OnBar_Scroll2 (hidden)", drags[1]);
		Assert.Contains("OnBar_Scroll1 (hidden)\n    OnBar_Scroll2\n", drags[2]);
		Assert.Contains("UI_AppAD(Clone)", Last(output, "tapped Bomb"));
		string result = Last(output, "scene ResultHellGate");
		// Two Berserk levels (500 + 1,000 GP) bought from the result; the bar shows the GP left.
		Assert.DoesNotContain("Berserk(Clone)", result);
		Assert.Contains("Text_NumGp \"28,500\"", result);
		Assert.Contains("Num_rank \"1 st\"", result);
		string score = System.Text.RegularExpressions.Regex.Match(result, "Text_HellGateOver \"([0-9,]+)\"").Groups[1].Value.Replace(",", "");
		Assert.True(int.Parse(score) > 0);
		string server = File.ReadAllText(Path.Combine(folder, "server", "GameServerState.json"));
		Assert.Contains("\"m_iScore\":" + score, server);
	}

	[Fact]
	public void AchievementIsReachedAndShown()
	{
		string folder = PlayerTests.NewFolder();
		string output = Play(folder, TITLE.Concat(new[] { "tap btnDailyMission", "frames 30", "tap Ok", "frames 200", "dump" }).ToArray());
		Assert.Contains("txtObjective \"Daily Duty\"", output);
		Assert.Equal(1, Kept(folder, "AS4").GetInt32());
	}

	[Fact]
	public void DailyMissionRewardPlaysOutAfterTheStage()
	{
		// 298 kills earlier today: the stage's six pass the 300 goal.
		string folder = Returning(298);
		string output = Play(folder, CLEARED.Concat(new[] { "frames 10", "dump", "frames 60", "dump", "tap Ok", "frames 30", "scene" }).ToArray());
		Assert.Contains("Text_Kill \"Kill 300 zombies\"", output);
		Assert.DoesNotContain("DailyMissionPopUp(Clone)", Last(output, "scene Result"));
		Assert.Contains("tapped Ok\nResult", Last(output, "scene Result"));
		Assert.Equal(304, Encrypted(folder, "TodayTotalKill"));
	}

	[Fact]
	public void OptionsSwitchTheLanguageAndTheSound()
	{
		string folder = PlayerTests.NewFolder();
		string output = Play(folder, TITLE.Concat(new[] { "tap UI_sim_option", "frames 30", "tap UI_popup_SoundOff2", "tap UI_popup_Language",
			"tap UI_popup_quit", "frames 30", "tap btnCampaignMode", "frames 30", "tap Act1", "frames 100", "dump" }).ToArray());
		Assert.Contains("Text_Lv \"二等兵\"", output);
		Assert.Equal("JA", Kept(folder, "Language").GetString());
		Assert.Equal(0, Kept(folder, "SoundOnOFF").GetInt32());
	}

	[Fact]
	public void TutorialIsFinishedByPlay()
	{
		string folder = PlayerTests.NewFolder();
		// Drag to look around; shoot, reload and kill the first zombie; the next wave in bullet time;
		// a grenade for the third.
		string output = Play(folder, MISSION.Concat(new[] { "tap MissionPlay(Clone)", "frames 600", "dump", "drag 10 300 460 0 2", "frames 60",
			"aim Head", "touch 700 300 10", "tap Indicator_Reload", "frames 60", "aim Head", "touch 700 300 60", "frames 70",
			"tap Indicator_Reload", "frames 60", "tap Indicator_BulletTime", "frames 100", "aim Head", "touch 700 300 120", "frames 140",
			"aim Head", "touch 700 300 120", "frames 240", "tap Indicator_Grenade", "frames 500", "dump" }).ToArray());
		Assert.Contains("Text_Tutorial \"Look around to find zombies.\"", output);
		Assert.Equal(1, Kept(folder, "CompleteTutorial").GetInt32());
		// On to stage 1 of act 1.
		string stage = Last(output, "scene Game1");
		Assert.DoesNotContain("Tutorial(Clone)", stage);
		Assert.Contains("BackGround01(Clone)", stage);
	}

	[Fact]
	public void StoreSellsGrenadesForGpFromTheirSlotTillTheGpRunsShort()
	{
		// Five grenades for 15000 GP: twice from the 30000, then refused.
		string folder = PlayerTests.NewFolder();
		Play(folder, TITLE.Concat(new[] { "tap btnStore", "frames 200", "tap Slot7/Store_Buy", "frames 30", "tap Store_Buy1", "tap Store_Buy1",
			"tap Store_Buy1" }).ToArray());
		Assert.Equal(0, Encrypted(folder, "Gp"));
		Assert.Equal(20, Encrypted(folder, "Grenade"));
	}

	[Fact]
	public void MissionScreenRefusesALockedStage()
	{
		string output = Play(PlayerTests.NewFolder(), MISSION.Concat(new[] { "tap MissionPlay(Clone)#3", "frames 100", "tap MissionPlay(Clone)#1",
			"frames 100" }).ToArray());
		Assert.Contains("tapped MissionPlay(Clone)#3\nmission\ntapped MissionPlay(Clone)#1\nGame1", output);
	}

	[Fact]
	public void OptionsSensitivityFollowsADragOnItsKnob()
	{
		// The knob rests at 227 of the 147 to 307 track (4.5 of 9); 40 to the left is 2.25.
		string folder = PlayerTests.NewFolder();
		string output = Play(folder, TITLE.Concat(new[] { "tap UI_sim_option", "frames 30", "tap UI_popup_tab32", "dump",
			"drag UI_popup_scrollbar_Control -40 0", "tap UI_popup_quit" }).ToArray());
		Assert.Equal(2.25f, Kept(folder, "Sensitivity").GetSingle());
		// The General page and its highlighted tab are hidden whole, their roots too.
		Assert.Contains("\n  General (hidden)\n", output);
		Assert.Contains("\n  UI_popup_tab11 (hidden)\n", output);
	}

	[Fact]
	public void MessageBoxAndUpdateNewsCloseOnTheirButtons()
	{
		// The update news closes on Ok and the title goes on; act 2 is locked: its message box
		// closes on Ok and the act select goes on to act 1.
		string output = Play(PlayerTests.NewFolder(), TITLE.Concat(new[] { "tap title_Notice", "frames 10", "dump", "tap Ok", "frames 10",
			"tap btnCampaignMode", "frames 30", "tap Act2", "frames 10", "dump", "tap Ok", "frames 10", "tap Act1", "frames 100" }).ToArray());
		Assert.Contains("Text_Text1 \"Hell Gate weekly ranking is open.\"", output);
		Assert.Contains("Text_Message \"ACT 1\"", output);
		Assert.Contains("tapped Act1\nSelect", output);
	}

	[Fact]
	public void ActOneBossIsBeatenByShotsOnItsWeakPoint()
	{
		// Stages 1 to 9 cleared and a G3A4 (opened by stage 20 of act 3): the first slot to play
		// is the boss stage. Ten hits in its first window knock it back; the second window ends it.
		string folder = Returning(0);
		for (int i = 1; i < 10; i++) PlayerPrefs.SetInt("1Grade" + i, 4);
		PlayerPrefs.SetInt("3Grade20", 4);
		EncryptedPlayerPrefs.SetInt("G3A4Purchase", 1);
		string[] shots = Enumerable.Repeat(new[] { "aim WeakPoint(Clone)", "touch 700 300 180", "tap reload", "frames 70" }, 5).SelectMany(a => a).ToArray();
		string output = Play(folder, SELECT.Concat(new[] { "tap G3A4", "frames 30", "tap UI_popup_play", "frames 30",
			"tap MissionPlay(Clone)", "frames 200", "tap Ok", "frames 100" }).Concat(shots).Concat(new[] { "frames 100" }).ToArray());
		Assert.EndsWith("Result\nbye", output.Trim());
		Assert.True(Kept(folder, "1Grade10").GetInt32() >= 0);
	}

	[Fact]
	public void TitleShowsTheNextDailyRewardForTodaysKills()
	{
		// No kills today: bullet time at 300 is next; 700 kills: GP at 1000.
		string none = Play(Returning(0), "frames 400", "dump");
		string many = Play(Returning(700), "frames 400", "dump");
		Assert.Contains("btnDailyMission\n    DailyBulletTime\n    DailyGrenade (hidden)\n    DailyGP (hidden)\n    DailyClear (hidden)\n    x1\n", none);
		Assert.Contains("btnDailyMission\n    DailyBulletTime (hidden)\n    DailyGrenade (hidden)\n    DailyGP\n    DailyClear (hidden)\n    x1 (hidden)\n", many);
	}

	[Fact]
	public void TitlePaysThePackageBonusOnceWithTheSettingOn()
	{
		// Off: no bonus. On: 20000 GP on the title, and none the next time the title shows.
		string folder = Returning(0);
		Play(folder, TITLE);
		Assert.DoesNotContain("\"Gp\"", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
		Environment.SetEnvironmentVariable("GAME_BUBBLE_APP", "True");
		try { Play(folder, TITLE.Concat(new[] { "tap btnCampaignMode", "frames 30", "tap Act1", "frames 100", "tap Quit", "frames 400" }).ToArray()); }
		finally { Environment.SetEnvironmentVariable("GAME_BUBBLE_APP", null); }
		Assert.Equal(20000, Encrypted(folder, "Gp"));
	}

	[Fact]
	public void EquipmentExampleEquipsItemsAtStartAndOnATap()
	{
		string output = Play(PlayerTests.NewFolder(), "scene Equipment", "frames 2", "dump", "tap EquipRandom", "dump");
		Assert.Contains("Character\n  Weapon \"Axe\"\n  Shield \"Tower Shield\"", output);
		Assert.Contains("Character\n  Weapon \"Sword\"\n  Shield \"Tower Shield\"", Last(output, "tapped EquipRandom"));
	}

	[Fact]
	public void GoingToTheBackgroundSchedulesTheNotifications()
	{
		string folder = Returning(0);
		PlayerPrefs.SetInt("Stamina", 3);
		string output = Play(folder, TITLE.Concat(new[] { "pause", "dump" }).ToArray());
		Assert.Contains("| Your stamina is full. Time to fight! | 0", output);
		Assert.Contains("| Your daily reward is ready! | 1", output);
	}

	[Fact]
	public void TitleTestPanelRaisesGpAndCloses()
	{
		string folder = PlayerTests.NewFolder();
		string output = Play(folder, TITLE.Concat(new[] { "tap Test", "frames 5", "gui GpUp", "gui Quit", "tap btnCampaignMode", "frames 30", "dump" }).ToArray());
		Assert.Equal(80000, Encrypted(folder, "Gp"));
		// The panel is gone and the Title runs again: the act selection opens.
		Assert.DoesNotContain("gui \"", Last(output, "scene Title"));
		Assert.Contains("Act1", Last(output, "scene Title"));
	}

	[Fact]
	public void QuitPromptEndsTheGameOnQuitNotOnCancel()
	{
		string output = Play(PlayerTests.NewFolder(), TITLE.Concat(new[] { "key Escape", "answer Cancel", "scene", "key Escape", "answer Quit", "scene" }).ToArray());
		Assert.Contains("answered Cancel\nTitle", output);
		Assert.EndsWith("answered Quit", output.Trim());
	}

	[Fact]
	public void RefusedRestartLeavesTheRunPaidOnce()
	{
		string folder = Returning(0);
		PlayerPrefs.SetInt("Stamina", 1);
		EncryptedPlayerPrefs.SetInt("Gp", 1000);
		// The restart is refused for want of stamina; one is bought with GP, then the player leaves.
		string output = Play(folder, STAGE.Concat(new[] { "key Escape", "frames 10", "tap UI_pause_restart", "frames 30", "dump", "tap buy", "frames 10",
			"tap UI_StaminaInfo(Clone)/Ok", "frames 5", "tap Store_Buy1", "frames 5", "tap Cancel", "frames 5", "tap Later", "frames 5", "tap UI_pause_mission", "frames 200", "scene" }).ToArray());
		Assert.Contains("Not enough stamina.", output);
		Assert.Contains("tapped UI_pause_mission\nmission", output);
		Assert.Equal(0, Encrypted(folder, "Gp"));
		// 1 held + 1 bought - 1 for the one run played.
		Assert.Equal(1, Kept(folder, "Stamina").GetInt32());
	}

	[Fact]
	public void ResultSharesPayTheDaysFeedBonusOnce()
	{
		string folder = Returning(0);
		Play(folder, CLEARED.Concat(new[] { "frames 60", "tap Facebook", "answer Share", "tap Facebook", "answer Share",
			"tap Twitter", "answer Sign in", "tap Twitter", "tap Twitter" }).ToArray());
		Assert.Equal(2, Kept(folder, "FacebookFeedCount").GetInt32());
		Assert.Equal(2, Kept(folder, "TwitterFeedCount").GetInt32());
		// Once each: 2 grenades for Facebook on the 1 held, 500 GP for Twitter on the stage's 400.
		Assert.Equal(3, Encrypted(folder, "Grenade"));
		Assert.Equal(900, Encrypted(folder, "Gp"));
	}
}
