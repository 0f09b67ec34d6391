/*
 * Singleton holding leaderboard identifiers and Game Center hooks. Only AchievementCreate does
 * work: on iOS it requests achievement metadata and keeps the leaderboard list delivered by the
 * categoriesLoaded event. The other methods do nothing, report no logged-in user and return a high
 * score of 0.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class LeaderBoardManager
{
    private LeaderBoardManager() {}

	public const string TOTAL_KILL = "H001";
	public const string HEAD_SHOT = "H002";
	public const string HEADSHOT_MAXCOMBO = "H003";
	public const string GP_COUNT = "H004";
	public const string PLAY_COUNT = "H005";
	public const string GUNS = "H006";
	public const string GUN_FULLUP = "H007";
	public const string MEDAL = "H008";
	public const string S_RANK = "H009";
	public const string SURVIVAL_SCORE = "H0010";
	public const string SURVIVAL_KILL = "H0011";
	public const string BOSS_KILL = "H0012";
	public const string FACEBOOK_FEED = "H0013";
	public const string TWITTER_FEDD = "H0014";
	List<GameCenterLeaderboard>	m_leaderboards = null;



	static LeaderBoardManager s_Instance = null;
	public static LeaderBoardManager instance
	{
		get 
		{
			if (null == s_Instance) 
			{ 
				s_Instance = new LeaderBoardManager(); 
			}
			return s_Instance;
		}	
	}

	public void Init()
	{
	}

	public	bool IsUserLogIn()
	{
		return false;
	}

	public	void	AchievementCreate()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameCenterBinding.retrieveAchievementMetadata();
			// Each call adds another handler, and the list stays null until the event fires.
			GameCenterManager.categoriesLoaded += (leaderboards) => { m_leaderboards = leaderboards; };
		}
	}

    public void ShowLeaderBoard()
    {
    }

	public void ReportScore(string strId, int iValue)
	{
	}

	public	int GetHighScore(string strId)
	{
		int iValue = 0;
		return iValue;
	}
}
