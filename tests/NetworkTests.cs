using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class NetworkTests
{
	static NetworkManager Manager(string guid)
	{
		Environment.SetEnvironmentVariable("GAME_DEVICE_ID", guid);
		NetworkManager manager = UnityEngine.Object.FindObjectOfType(typeof(NetworkManager)) as NetworkManager;
		return manager ?? new GameObject("NetworkManager").AddComponent<NetworkManager>();
	}

	[Fact]
	public void LoginSetsTheWeeksBestScoreAndTheTimeLeft()
	{
		GameServer server = TestEnv.Server(TestEnv.Fresh());
		try
		{
			NetworkManager manager = Manager("guid-login");
			manager.UpdateHellGateScore(1500);
			// Three frames let the score reach the server before the login reads the week's best
			// back.
			Engine.Frames(3);
			manager.LogIn();
			Engine.Frames(3);
			Assert.Equal(1500, GameManager.instance.HellGateBestScore);
			Assert.True(manager.m_iRemainTime > 0);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void HellGateScoresComeBackInTheRankListsInOrder()
	{
		GameServer server = TestEnv.Server(TestEnv.Fresh());
		try
		{
			Manager("guid-a").UpdateHellGateScore(300);
			Engine.Frames(3);
			Manager("guid-b").UpdateHellGateScore(900);
			Engine.Frames(3);
			NetworkManager manager = Manager("guid-a");
			manager.UpdateHellGateScore(200);
			Engine.Frames(6);
			// guid-a's later 200 is below its own 300, so the top list keeps 300: two players, 900
			// then 300.
			Assert.Equal(new[] { 900, 300 }, manager.ArrHellTopRank.ToArray().Select(r => ((RANKHELLGATE)r).m_iMaxScore));
			RANKHELLGATE mine = (RANKHELLGATE)manager.ArrHellRank[manager.ArrHellRank.Count - 1];
			Assert.Equal(2, mine.m_iRank);
			Assert.Equal(3, mine.m_iRankType);
			// The rank sort's comparer finds an entry equal to itself.
			Assert.Equal(0, new SortClassCompare().Compare(mine, mine));
			// The hell gate hub's rank board shows the row above the player's (rank type 2) and the player's own.
			Player.Tables.Register();
			new GameObject("AchievementManager").AddComponent<AchievementManager>();
			GameObject hub = (GameObject)Object.Instantiate(Resources.Load("Common/Popup/Select/HellGate"));
			// One step lets the hub's scripts fill the rank board before its text is read.
			Engine.Step();
			Func<string, string> text = name => hub.transform.Find("Rank_List/" + name).GetComponent<TextMesh>().text;
			Assert.Equal(new[] { "1 st", "900", "2 nd", "300" }, new[] { text("Num_Rnak2"), text("Num_Score2"), text("Num_Rnak3"), text("Num_Score3") });
			Assert.Empty(Engine.s_listException);
		}
		finally { server.Stop(); }
	}
}
