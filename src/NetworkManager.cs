/*
 * Talks to a game web server through Unity WWW coroutines. Each Process coroutine builds a form
 * with a numeric request type and a JSON payload encrypted by CryptorEngine, posts it, then
 * decrypts and parses the JSON reply. The public methods only start those coroutines, so results
 * arrive frames later through shared state: m_bResult, m_iRemainTime, the three rank lists and the
 * SelectHellGateScoreRank event. A score update the server accepts chains into a ranking request,
 * and a ranking request first calls LogIn. Login replies also push the best score, item grants and
 * a stored reset time into GameManager and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System;
using System.Text;
using Packet;
using Encription;
using MiniJSON;
using System.Net.Json;


public class NetworkManager : MonoBehaviour
{
	#region Global
	private string			m_strGUID;
	private string			m_strNick;
	public bool				m_bAccountLogin;
	public int				m_iRemainTime;
	public bool				m_bResult;

	/// <summary>
	/// Set once the getter has created an instance. After that the getter no longer creates one and
	/// returns whatever FindObjectOfType finds, which can be null.
	/// </summary>
	private static bool NetworkManagerCreate;
	/// <summary>
	/// Raised by ParsingSelectHellGateRank once the three rank lists have been rebuilt and sorted,
	/// so subscribers can read them in the handler.
	/// </summary>
	public static event System.Action SelectHellGateScoreRank;
	private static NetworkManager s_Instance = null;
	public static NetworkManager instance
	{
		// Looks for an existing component in the scene first, and builds a new GameObject only
		// when none is found and none was built before.
		get
		{
			if (null == s_Instance)
				s_Instance = FindObjectOfType(typeof(NetworkManager)) as NetworkManager;

			if (!NetworkManagerCreate && null == s_Instance) {
				GameObject obj = new GameObject("NetworkManager");
				s_Instance = obj.AddComponent(typeof(NetworkManager)) as NetworkManager;
				Debug.Log("Could not locate an NetworkManager object. \n NetworkManager was Generated Automaticly.");
                NetworkManagerCreate = true;
			}

			return s_Instance;
		}
	}

	#endregion

	#region Value

	/// <summary>
	/// Login, logout and push registration post to this page; score updates and ranking requests
	/// post to strIpPageHellGate.
	/// </summary>
	string			strIpPageGame		= "http://203.0.113.10/Game.aspx";
	string			strIpPageHellGate	= "http://203.0.113.10/HellGate.aspx";


    // 섬네일 가져오기
    public string strlpVersionCheck = "http://203.0.113.10/HalloweenAppAD/VersionCheck.php";
    public string strIpUpdateNewState = "http://203.0.113.10/HalloweenAppAD/UpdateNewState.php";

	//공지사항 val
	public string	strIpNoticePopupData= "http://203.0.113.10/HalloweenAppAD/notice";

    // 팝업 이미지 가져오기
    public string strIpPopupAppAd = "http://203.0.113.10/HalloweenAppAD/";
    public string strIpADTitle = "http://203.0.113.10/HalloweenAppAD/HalloweenADTitle/";
    public string strIpADResult = "http://203.0.113.10/HalloweenAppAD/HalloweenADResult/";
    public string strIpADData = "http://203.0.113.10/HalloweenAppAD/HalloweenAD/";

    // 내 IP가져오기
    public string strIpMyIpAdress = "http://checkip.dyndns.org/";


    /// <summary>
    /// Resolved once when the component is constructed; ProcessLogIn converts it with
    /// ConvertIP.IP4toUInt32 and sends it as the numeric IP field.
    /// </summary>
    public string strMyIp = System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList[0].ToString();

	/// <summary>
	/// Filled by ParsingSelectHellGateRank. The Top list holds entries of the top rank type,
	/// ArrHellRank holds every other entry, and ArrHellUpRank is the subset of ArrHellRank whose
	/// type is UP or ME.
	/// </summary>
	public ArrayList ArrHellTopRank = new ArrayList();
	public ArrayList ArrHellUpRank = new ArrayList();
	public ArrayList ArrHellRank = new ArrayList();

	#endregion


	#region Unity Function

	/// <summary>
	/// The object survives scene loads. The test block seeds 3 top entries and 20 regular entries,
	/// so HasWeeklyData is true without a server reply, then clears bTestRank so the block runs
	/// only once.
	/// </summary>
	void Awake()
	{
		m_strNick = GameSetting.instance.ACCOUNT_NAME;
		DontDestroyOnLoad(gameObject);

		if(GameManager.instance.Test() && bTestRank)
		{
			for(int i = 0; i < 3; ++i)
			{
				RANKHELLGATE info = new RANKHELLGATE();
				info.m_iMaxScore	= i;
				info.m_iRank		= i;
				info.m_iRankType	= 1;
				info.m_strNick		= i.ToString();
				ArrHellTopRank.Add(info);
			}

			for(int i = 0; i < 20; ++i)
			{
				RANKHELLGATE info = new RANKHELLGATE();
				info.m_iMaxScore	= i;
				info.m_iRank		= i;
				info.m_iRankType	= 1;
				info.m_strNick		= i.ToString();
				ArrHellRank.Add(info);
			}

			bTestRank = false;
		}
    }

	#endregion


	#region External Function

	/// <summary>
	/// 기기 고유값가져오기 
	/// </summary>
	/// <returns></returns>
	public string GetGuid()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// 홈 화면에 나타낼 데이터가 존재하는지 확인한다.
	/// </summary>
	/// <returns></returns>
	public bool HasWeeklyData()
	{
		// Both lists must be non-empty for this to be true; ArrHellUpRank is not checked.
		if(0 < ArrHellTopRank.Count && 0 < ArrHellRank.Count)
			return true;

		return false;
	}

	private bool bTestRank;

    /// <summary>
    /// Stored in PlayerPrefs as the decimal string of DateTime.ToBinary, so FromBinary restores the
    /// value together with its Kind. Reading it before any write stores the current time and
    /// returns that.
    /// </summary>
    public DateTime ResetTime
    {
		set { PlayerPrefs.SetString("ResetTime", value.ToBinary().ToString()); }
        get 
		{
			if(!PlayerPrefs.HasKey("ResetTime"))
			{
				PlayerPrefs.SetString("ResetTime",DateTime.Now.ToBinary().ToString()); 
			}

			Int64 target = Convert.ToInt64(PlayerPrefs.GetString("ResetTime")); 
			return DateTime.FromBinary(target);
		} 
    }

	/// <summary>
	/// Time left until ResetTime. When less than one hour remains, including when ResetTime has
	/// already passed, it reports about 65 minutes instead. Example: with ResetTime 30 minutes
	/// ahead, TotalHours is 0.5, so the result is about 1:05:00.
	/// </summary>
	public TimeSpan ViewTime
	{
		get 
		{
			TimeSpan span = ResetTime - DateTime.Now;
			if(1 > span.TotalHours)
				span = DateTime.Now.AddMinutes(65) - DateTime.Now;

			return span;
		}
	}

	#endregion


	#region Internal Function

	#region Parsing


	/// <summary>
	/// Decrypts the body, stores RESULT in m_bResult and logs ERRORCODE. On any exception, such as
	/// a missing key or a body that is not JSON, the error is logged and m_bResult keeps its
	/// earlier value. ProcessUpdateHellGateScore sets it to false first, so a failed parse reads as
	/// failure there.
	/// </summary>
	private void ParsingBase(WWW www)
	{
		try
		{
			string strMsg = www.text;
			strMsg = CryptorEngine.Decrypt(strMsg, true);

			Dictionary<string,object> jsonObj = (Dictionary<string, object>)Json.Deserialize(strMsg);
			
			m_bResult = (bool)jsonObj["RESULT"];
			long iErrorCode = (long)jsonObj["ERRORCODE"];

			Debug.Log(iErrorCode);
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}
	}
    
	/// <summary>
	/// Returns before changing any state when RESULT is false. Otherwise it copies REMAINMIN into
	/// m_iRemainTime and MAXSCORE into the best score. When the error code equals the
	/// replace-AS-data code, it applies each ASKEY/VALUE pair through SetData. The catch logs the
	/// error, so a reply that fails midway leaves the earlier steps applied.
	/// </summary>
	private void ParsingLogin(string strMsg)
	{
		try
		{
			strMsg = CryptorEngine.Decrypt(strMsg, true);

			Dictionary<string,object> jsonObj = (Dictionary<string, object>)Json.Deserialize(strMsg);
			
			bool bResponeResult = (bool)jsonObj["RESULT"];
			long iErrorCode = (long)jsonObj["ERRORCODE"];
			int iCode = (int)iErrorCode;

			if(false == bResponeResult)
				return;

			long iRemainMin = (long)jsonObj["REMAINMIN"];
			m_iRemainTime = (int)iRemainMin;

			long iMaxScore = (long)jsonObj["MAXSCORE"];
			GameManager.instance.HellGateBestScore	= (int)iMaxScore;

			// Example: REMAINMIN 90 sets ResetTime 90 minutes from now, so ViewTime shows about
			// 1:30:00. Zero or a negative value keeps the stored time.
			if(0 < m_iRemainTime)
                ResetTime = DateTime.Now.AddMinutes(m_iRemainTime);

			ArrayList arrAsInfo = new ArrayList();

			if((int)eErrorCode.eErrorCode_HWIGZ_Login_Replace_ASData == iCode)
			{
				List<object> arrAsInfoBuff = (List<object>)jsonObj["ARR_ASINFO"];
				
				for(int i = 0; i < arrAsInfoBuff.Count; ++i)
				{
					Dictionary<string, object> map = (Dictionary<string, object>)arrAsInfoBuff[i];
					string strAskey	= (string)map["ASKEY"];
					string strValue = (string)map["VALUE"];
					
					SetData(strAskey, strValue);
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}
	}

	#endregion


	#region Event
    
	/// <summary>
	/// BULLETTIME, GP and GRENADE values are added to the current counts, STAMINA goes through
	/// PurchaseStamina, and unknown keys are ignored. int.Parse throws on a non-numeric value;
	/// ParsingLogin's catch then stops it, and the remaining pairs are skipped.
	/// </summary>
	private void SetData(string strKey, string strValue)
	{
		switch(strKey)
		{
		case "BULLETTIME":
			GameManager.instance.BlitTime += int.Parse(strValue);
			break;
			
		case "GP":
			GameManager.instance.Gp += int.Parse(strValue);
			break;

		case "GRENADE":
			GameManager.instance.Grenade += int.Parse(strValue);
			break;
			
		case "STAMINA":
			GameManager.instance.PurchaseStamina(int.Parse(strValue));
			break;
		}
	}

	/// <summary>
	/// The lists are cleared before ARR_RANK is read, whatever RESULT says. A reply without
	/// ARR_RANK therefore throws into the catch with all three lists empty, and the event is not
	/// raised.
	/// </summary>
	private void ParsingSelectHellGateRank(string strMsg)
	{
		try
		{
			strMsg = CryptorEngine.Decrypt(strMsg, true);
			
			Dictionary<string,object> jsonObj = (Dictionary<string, object>)Json.Deserialize(strMsg);
			
			bool bResponeResult = (bool)jsonObj["RESULT"];
			long iErrorCode = (long)jsonObj["ERRORCODE"];
			
			Debug.Log(bResponeResult);
			Debug.Log(iErrorCode);

			ArrHellTopRank.Clear();
			ArrHellUpRank.Clear();
			ArrHellRank.Clear();
			
			List<object> arrRank = (List<object>)jsonObj["ARR_RANK"];

			for(int i = 0; i < arrRank.Count; ++i)
			{
				RANKHELLGATE info = new RANKHELLGATE();
				
				Dictionary<string, object> map = (Dictionary<string, object>)arrRank[i];
				long iRank			= (long)map["RANKING"];
				string strNick		= (string)map["NICKNAME"];
				long iMaxScore		= (long)map["MAXSCORE"];
				long iRankType		= (long)map["RANKTYPE"];

				info.m_iRank		= (int)iRank;
				info.m_iRankType	= (int)iRankType;
				info.m_strNick		= strNick;
				info.m_iMaxScore	= (int)iMaxScore;

				if((int)eRankType.eRankType_Top == info.m_iRankType)
				{
					ArrHellTopRank.Add(info);
				}
				else
				{
					ArrHellRank.Add(info);

					if((int)eRankType.eRankType_UP == info.m_iRankType || (int)eRankType.eRankType_ME == info.m_iRankType)
					{
						ArrHellUpRank.Add(info);
					}
				}
			}

			//Rank 정렬
			ArrHellTopRank.Sort(new SortClassCompare());
			// Each list, including the top list above, is sorted by ascending m_iRank through
			// SortClassCompare. ArrayList.Sort is not stable, so entries with equal ranks may end
			// up in any order.
			ArrHellUpRank.Sort(new SortClassCompare());
			ArrHellRank.Sort(new SortClassCompare());

			// Raised only after all three lists are filled and sorted.
			if( SelectHellGateScoreRank != null )
			{
				SelectHellGateScoreRank( );
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}
	}

	#endregion



	#region Server Send // 열거형

	/// <summary>
	/// Sends the device GUID, the account name and the local IPv4 address as a number, then hands
	/// the raw reply to ParsingLogin.
	/// </summary>
	IEnumerator ProcessLogIn ()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("type", (int)eRequestType.eRequestType_HalloweenIGunZombie_Login);

		JsonObjectCollection jsonSendObj = new JsonObjectCollection();
		
		jsonSendObj.Add(new JsonStringValue("GUID", GetGuid()));
		jsonSendObj.Add(new JsonStringValue("NICKNAME", GameSetting.instance.ACCOUNT_NAME));
		jsonSendObj.Add(new JsonNumericValue("IP", ConvertIP.IP4toUInt32(strMyIp)));
		
		string strMsg = CryptorEngine.Encrypt(jsonSendObj.ToString(), true);
		// Every request in this class uses the same two-field form: type selects the server
		// handler and msg carries the encrypted JSON.
		form.AddField ("msg", strMsg);
        
		WWW www = new WWW(strIpPageGame, form);
		yield return www;
		
		ParsingLogin(www.text);
	}

	/// <summary>
	/// The reply is parsed inline without a try block, so a bad reply throws inside the coroutine
	/// and ends it. The result is only logged.
	/// </summary>
	IEnumerator ProcessLogOut ()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("type", (int)eRequestType.eRequestType_HalloweenIGunZombie_Logout);
		
		JsonObjectCollection jsonSendObj = new JsonObjectCollection();
		
		jsonSendObj.Add(new JsonStringValue("GUID", GetGuid()));
		
		string strMsg = CryptorEngine.Encrypt(jsonSendObj.ToString(), true);
		form.AddField ("msg", strMsg);
		
		UnityEngine.Debug.Log(strMsg);
		WWW www = new WWW(strIpPageGame, form);
		yield return www;
		
		strMsg = CryptorEngine.Decrypt(www.text, true);
			
		Dictionary<string,object> jsonObj = (Dictionary<string, object>)Json.Deserialize(strMsg);
		
		bool bResponeResult = (bool)jsonObj["RESULT"];
		long iErrorCode = (long)jsonObj["ERRORCODE"];
			
		UnityEngine.Debug.Log(bResponeResult);
		UnityEngine.Debug.Log(iErrorCode);
	}

	//접속지옥에서 최고점수 갱신
	IEnumerator ProcessUpdateHellGateScore(int iScore)
	{
		// Cleared first so that a reply that fails to parse counts as failure and no ranking
		// request follows.
		m_bResult = false;

		WWWForm form = new WWWForm ();
		form.AddField ("type", (int)eRequestType.eRequestType_HalloweenIGunZombie_UpdateHellGateScore);
		
		JsonObjectCollection jsonSendObj = new JsonObjectCollection();
		
		jsonSendObj.Add(new JsonStringValue("GUID", GetGuid()));
		jsonSendObj.Add(new JsonNumericValue("SCORE", iScore));
		
		string strMsg = CryptorEngine.Encrypt(jsonSendObj.ToString(), true);
		form.AddField("msg", strMsg);
		
		WWW www = new WWW(strIpPageHellGate, form);
		yield return www;

		ParsingBase(www);

		if(m_bResult)
		{
			// A successful update is followed by a fresh ranking request, which refills the rank
			// lists and raises SelectHellGateScoreRank.
			SelectWeeklyHellGateScoreRanking();
		}
	}
    
	// 접속지옥 스코어 랭킹 요청
	IEnumerator ProcessSelectWeeklyHellGateScoreRanking()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("type", (int)eRequestType.eRequestType_HalloweenIGunZombie_SelectWeeklyHellGateScoreRanking);
		
		JsonObjectCollection jsonSendObj = new JsonObjectCollection();
		
		jsonSendObj.Add(new JsonStringValue("GUID", GetGuid()));
		// Fixed counts are requested: TOPCNT 3, UPCNT 20 and DOWNCNT 20.
		jsonSendObj.Add(new JsonNumericValue("TOPCNT", 3));
		jsonSendObj.Add(new JsonNumericValue("UPCNT", 20));
		jsonSendObj.Add(new JsonNumericValue("DOWNCNT", 20));
		
		string strMsg = CryptorEngine.Encrypt(jsonSendObj.ToString(), true);
		form.AddField("msg", strMsg);

		WWW www = new WWW(strIpPageHellGate, form);
		yield return www;
		
		ParsingSelectHellGateRank(www.text);
	}

	// 푸쉬아이디 받아 저장(BlueStack)
	IEnumerator ProcessPushReguster()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("type", (int)eRequestType.eRequestType_PushID_Register);
		
		JsonObjectCollection jsonSendObj = new JsonObjectCollection();
		
		jsonSendObj.Add(new JsonStringValue("GUID", GetGuid()));
		jsonSendObj.Add(new JsonStringValue("SCORE", "111"));
		jsonSendObj.Add(new JsonStringValue("PUSHID", "111"));

		// OSTYPE is sent as the string form of the Android enum value. The reply below is parsed
		// without a try block and only logged.
		int iType = (int)eOSType.eOSType_Android;
		jsonSendObj.Add(new JsonStringValue("OSTYPE", iType.ToString()));
		
		string strMsg = CryptorEngine.Encrypt(jsonSendObj.ToString(), true);
		form.AddField("msg", strMsg);
		UnityEngine.Debug.Log(strMsg);

		WWW www = new WWW(strIpPageGame, form);
		yield return www;
		
		strMsg = CryptorEngine.Decrypt(www.text, true);
		
		Dictionary<string,object> jsonObj = (Dictionary<string, object>)Json.Deserialize(strMsg);
		bool bResponeResult = (bool)jsonObj["RESULT"];
		long iErrorCode = (long)jsonObj["ERRORCODE"];
		
		UnityEngine.Debug.Log(bResponeResult);
		UnityEngine.Debug.Log(iErrorCode);
	}

	#endregion

	#endregion

	#region Public Function

	public void LogIn()
	{
		// A request is started only while m_bAccountLogin is false.
		if(!m_bAccountLogin)
			StartCoroutine(ProcessLogIn());
	}

	public void LogOut()
	{
		StartCoroutine(ProcessLogOut());
	}

	// 접속지옥 최고점수 갱신(성공시 랭킹요청)
	public void UpdateHellGateScore( int iScore )
	{
		StartCoroutine(ProcessUpdateHellGateScore(iScore));
	}

	// 접속지옥 스코어 랭킹 요청
	public void SelectWeeklyHellGateScoreRanking()
	{
		// LogIn's coroutine is started but not awaited, so both requests run at the same time and
		// the ranking reply may be parsed before the login reply.
		LogIn();
		StartCoroutine(ProcessSelectWeeklyHellGateScoreRanking());
	}
	#endregion
}

/// <summary>
/// Orders entries by ascending m_iRank. The object overload lets ArrayList.Sort use it, and its
/// casts throw InvalidCastException if the list holds any other type.
/// </summary>
public class SortClassCompare : IComparer, IComparer<RANKHELLGATE> // IComparer<T>을 상속받으면 Compare가 강제 상속됨
{
	public int Compare(RANKHELLGATE a, RANKHELLGATE b) 
	{
		if (a.m_iRank == b.m_iRank)
			return 0; // equal ranks compare equal
		else if (a.m_iRank > b.m_iRank)
			return 1; //A가 크다면 1반환 
		else
			return -1; //B가 크다면 -1반환 
	}
	public int Compare(object x, object y) 
	{ 
		return Compare((RANKHELLGATE)x, (RANKHELLGATE)y); 
	} //정렬시 오버로딩된 함수 호출 
}

public class RANKHELLGATE
{
	/// <summary>
	/// Position value that SortClassCompare orders by; m_iRankType is compared with eRankType to
	/// choose the list.
	/// </summary>
	public int		m_iRank;
	public int		m_iRankType;
	public string	m_strNick;
	public int		m_iMaxScore;
}
