// Stand-in for the Prime31 Game Center plug-in (GameCenterBinding, GameCenterManager, GameCenterLeaderboard,
// GameCenterScore). No player is signed in: requests are written with Debug.Log and nothing is loaded.
// The events are public static fields a test can raise.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterBinding
{
	public static void retrieveAchievementMetadata()
	{
		Debug.Log("GameCenterBinding.retrieveAchievementMetadata");
	}

	// Not signed in: no alias.
	public static string playerAlias()
	{
		return string.Empty;
	}
}

public static class GameCenterManager
{
	public static Action<List<GameCenterLeaderboard>> categoriesLoaded;
	public static Action<List<GameCenterScore>> scoresForPlayerIdLoaded;
}

public class GameCenterLeaderboard
{
}

public class GameCenterScore
{
}
