/*
 * Singleton for usage logging. Only LevelCount does work: it acts at most once per local calendar
 * day, by comparing today's date as a yyyyMMdd integer with the one saved in player prefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LogManager
{
	private LogManager()
	{
	}
	static LogManager s_Instance = null;
    private const string CLEARSTAGE = "CLEARCOUNT";
	private const string SRANK = "SRANK_COUNT";
	private const string LEVEL = "LEVEL";
	private const string UNLOCK = "UNLOCK_COUNT";
	private const string FULLUP = "FULLUP_COUNT";
	private const string JAILBREAK = "JAILBREAK";
	private const string TESTLOGJAILBREAK = "JAILBREAKTESTLOG";
	
	Dictionary<string, string> m_arrData = new Dictionary<string, string>();
	public static LogManager instance
	{
		get 
		{
			if (null == s_Instance) 
			{ 
				s_Instance = new LogManager(); 
			}
			return s_Instance;
		}	
	}

	public void Init()
	{
	}

	public	void	IsJainbreake()
	{
	}
	
	// 플레이 하는 사람들의 레벨 수치
	public	void	LevelCount(int iLevelCount)
	{
		// The yyyyMMdd form parses to an integer that differs for every day, so it fits
		// PlayerPrefs.SetInt.
		string strDate = DateTime.Now.ToString("yyyyMMdd");
		int iDate = int.Parse(strDate);
		int iLogDate = PlayerPrefs.GetInt("LogLevelDate", 0);
		if (iLogDate != iDate)
		{
			PlayerPrefs.SetInt("LogLevelDate", iDate);
			Dictionary<string, string> flurryParam = new Dictionary<string, string>();

			flurryParam.Add("LevelCount", iLevelCount.ToString());
		}
	}
}
