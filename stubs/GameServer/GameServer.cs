// Stand-in for the game's web server (Game.aspx, HellGate.aspx and the HalloweenAppAD pages) and
// for the my-IP page: a small HTTP server on 127.0.0.1 that answers each call in the form its
// caller in src parses, keeping logins and logouts, push IDs and hell-gate scores in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using Encription;

public class GameServer
{
	// Request types sent in the "type" field (the values of Packet.eRequestType).
	const int TYPE_PUSH_REGISTER	= 1;
	const int TYPE_LOGIN			= 3;
	const int TYPE_LOGOUT			= 4;
	const int TYPE_HELLGATE_SCORE	= 11;
	const int TYPE_HELLGATE_RANK	= 12;
	const int TYPE_HELLGATE_WEEKLY_RANK	= 13;

	// ERRORCODE values (the values of Packet.eErrorCode).
	const int ERROR_SUCCESSED		= 1;
	const int ERROR_UNKNOWN			= 2;
	const int ERROR_INVALID_TYPE	= 3;
	const int ERROR_PUSH_INSERT		= 4;
	const int ERROR_PUSH_UPDATE		= 5;
	const int ERROR_LOGIN_NEWUSER	= 6;
	const int ERROR_LOGIN_EXISTING	= 7;

	// RANKTYPE values (the values of Packet.eRankType).
	const int RANK_TOP	= 1;
	const int RANK_UP	= 2;
	const int RANK_ME	= 3;
	const int RANK_DOWN	= 4;

	const string STATE_FILE = "GameServerState.json";

	// The page checkip.dyndns.org answers; the scripts take the first a.b.c.d in it.
	const string MY_IP_PAGE = "<html><head><title>Current IP Check</title></head><body>Current IP Address: 127.0.0.1</body></html>";

	// A blank 1x1 white PNG, served for every .png the scripts ask for (notice and app-ad images).
	static readonly byte[] s_arrBlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR42mP4//8/AAX+Av4zEpUUAAAAAElFTkSuQmCC");

	static readonly JsonSerializerOptions s_jsonOptions = new JsonSerializerOptions { IncludeFields = true };

	class SUser
	{
		public string m_strNick = string.Empty;
		public string m_strPushId;
		// Set by a login, cleared by a logout.
		public bool m_bLoggedIn;
	}

	class SScore
	{
		public string m_strGuid;
		public int m_iScore;
	}

	class SState
	{
		// Monday 00:00 of the week the scores belong to; a new week starts them afresh.
		public DateTime m_dtWeekStart;
		public Dictionary<string, SUser> m_dicUser = new Dictionary<string, SUser>();
		// In the order each best score was reached, so an earlier score ranks first among equals.
		public List<SScore> m_listScore = new List<SScore>();
	}

	string m_strDataFolder;
	string m_strShippedFolder;
	SState m_state;
	HttpListener m_listener;
	Thread m_thread;

	public GameServer(string dataFolder)
	{
		m_strDataFolder = dataFolder;
		m_strShippedFolder = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "GameServerData");

		string strStateFile = Path.Combine(m_strDataFolder, STATE_FILE);
		m_state = File.Exists(strStateFile) ? JsonSerializer.Deserialize<SState>(File.ReadAllText(strStateFile), s_jsonOptions) : new SState();
	}

	public string Start(int port)
	{
		if (0 == port)
		{
			TcpListener tcpListener = new TcpListener(IPAddress.Loopback, 0);
			tcpListener.Start();
			port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
			tcpListener.Stop();
		}

		string strUrl = "http://127.0.0.1:" + port;
		m_listener = new HttpListener();
		m_listener.Prefixes.Add(strUrl + "/");
		m_listener.Start();

		m_thread = new Thread(Serve);
		m_thread.IsBackground = true;
		m_thread.Start();
		return strUrl;
	}

	public void Stop()
	{
		m_listener.Close();
		m_thread.Join();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = m_listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}

			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("GameServer: " + e.Message);
				context.Response.StatusCode = 500;
			}
			context.Response.Close();
		}
	}

	void Answer(HttpListenerContext context)
	{
		string strPath = context.Request.Url.AbsolutePath;
		Dictionary<string, string> dicForm = ReadForm(context.Request);
		string strText;
		byte[] arrBody = null;
		string strContentType = "text/plain; charset=utf-8";

		switch (strPath)
		{
		case "/Game.aspx":
		case "/HellGate.aspx":
			strText = CryptorEngine.Encrypt(Account(dicForm), true);
			break;

		case "/HalloweenAppAD/VersionCheck.php":
			strText = IsOlder(dicForm.GetValueOrDefault("Version"), ReadDataFile("Version.txt")) ? "true" : "false";
			break;

		case "/HalloweenAppAD/UpdateNewState.php":
			strText = ReadDataFile("UpdateNewState.txt");
			break;

		case "/":
			strText = MY_IP_PAGE;
			break;

		default:
			if (strPath.EndsWith(".png"))
			{
				strText = null;
				arrBody = s_arrBlankPng;
				strContentType = "image/png";
			}
			else
			{
				// Notice and app-ad texts: the file at the same path under the data folders.
				strText = ReadDataFile(strPath.TrimStart('/'));
				strContentType = "text/xml; charset=utf-8";
			}
			break;
		}

		if (null == arrBody && null == strText)
		{
			context.Response.StatusCode = 404;
			return;
		}

		arrBody = arrBody ?? Encoding.UTF8.GetBytes(strText);
		context.Response.ContentType = strContentType;
		context.Response.ContentLength64 = arrBody.Length;
		context.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
	}

	// Game.aspx and HellGate.aspx: "type" picks the request, "msg" is its JSON, encrypted.
	string Account(Dictionary<string, string> dicForm)
	{
		Dictionary<string, object> dicResult = new Dictionary<string, object>();
		bool bResult = true;
		int iErrorCode = ERROR_SUCCESSED;

		try
		{
			int iType = int.Parse(dicForm["type"]);
			JsonElement msg = JsonDocument.Parse(CryptorEngine.Decrypt(dicForm["msg"], true)).RootElement;
			string strGuid = msg.GetProperty("GUID").GetString();
			DateTime dtWeekStart = WeekStart(DateTime.Now);

			if (m_state.m_dtWeekStart != dtWeekStart)
			{
				m_state.m_dtWeekStart = dtWeekStart;
				m_state.m_listScore.Clear();
			}

			switch (iType)
			{
			case TYPE_PUSH_REGISTER:
			{
				SUser user = GetUser(strGuid);
				iErrorCode = null == user.m_strPushId ? ERROR_PUSH_INSERT : ERROR_PUSH_UPDATE;
				user.m_strPushId = msg.GetProperty("PUSHID").GetString();
				break;
			}

			case TYPE_LOGIN:
			{
				iErrorCode = m_state.m_dicUser.ContainsKey(strGuid) ? ERROR_LOGIN_EXISTING : ERROR_LOGIN_NEWUSER;
				GetUser(strGuid).m_strNick = msg.GetProperty("NICKNAME").GetString() ?? string.Empty;
				GetUser(strGuid).m_bLoggedIn = true;

				SScore score = m_state.m_listScore.Find(s => s.m_strGuid == strGuid);
				dicResult["REMAINMIN"] = (int)(dtWeekStart.AddDays(7) - DateTime.Now).TotalMinutes;
				dicResult["MAXSCORE"] = null == score ? 0 : score.m_iScore;
				break;
			}

			case TYPE_LOGOUT:
				GetUser(strGuid).m_bLoggedIn = false;
				break;

			case TYPE_HELLGATE_SCORE:
			{
				// Keeps the best score of the week; a better one moves to the end of the tie order.
				int iScore = (int)msg.GetProperty("SCORE").GetDouble();
				SScore score = m_state.m_listScore.Find(s => s.m_strGuid == strGuid);
				if (null == score || score.m_iScore < iScore)
				{
					m_state.m_listScore.Remove(score);
					m_state.m_listScore.Add(new SScore { m_strGuid = strGuid, m_iScore = iScore });
				}
				break;
			}

			case TYPE_HELLGATE_RANK:
			case TYPE_HELLGATE_WEEKLY_RANK:
				dicResult["ARR_RANK"] = Rank(strGuid, (int)msg.GetProperty("TOPCNT").GetDouble(), (int)msg.GetProperty("UPCNT").GetDouble(), (int)msg.GetProperty("DOWNCNT").GetDouble());
				break;

			default:
				bResult = false;
				iErrorCode = ERROR_INVALID_TYPE;
				break;
			}

			Save();
		}
		catch (Exception e)
		{
			Console.WriteLine("GameServer: " + e.Message);
			bResult = false;
			iErrorCode = ERROR_UNKNOWN;
		}

		dicResult["RESULT"] = bResult;
		dicResult["ERRORCODE"] = iErrorCode;
		return JsonSerializer.Serialize(dicResult);
	}

	// The top iTop of the week, then the player's own row with up to iUp rows above it and iDown
	// below it; a player with no score this week gets the top rows only.
	List<Dictionary<string, object>> Rank(string strGuid, int iTop, int iUp, int iDown)
	{
		List<SScore> listSorted = m_state.m_listScore.OrderByDescending(s => s.m_iScore).ToList();
		List<Dictionary<string, object>> listRank = new List<Dictionary<string, object>>();

		for (int i = 0; i < Math.Min(iTop, listSorted.Count); ++i)
			listRank.Add(RankRow(listSorted, i, RANK_TOP));

		int iMe = listSorted.FindIndex(s => s.m_strGuid == strGuid);
		if (0 <= iMe)
		{
			for (int i = Math.Max(0, iMe - iUp); i < iMe; ++i)
				listRank.Add(RankRow(listSorted, i, RANK_UP));

			listRank.Add(RankRow(listSorted, iMe, RANK_ME));

			for (int i = iMe + 1; i < Math.Min(listSorted.Count, iMe + 1 + iDown); ++i)
				listRank.Add(RankRow(listSorted, i, RANK_DOWN));
		}
		return listRank;
	}

	Dictionary<string, object> RankRow(List<SScore> listSorted, int iIndex, int iRankType)
	{
		return new Dictionary<string, object>
		{
			["RANKING"] = iIndex + 1,
			["NICKNAME"] = GetUser(listSorted[iIndex].m_strGuid).m_strNick,
			["MAXSCORE"] = listSorted[iIndex].m_iScore,
			["RANKTYPE"] = iRankType,
		};
	}

	SUser GetUser(string strGuid)
	{
		SUser user;
		if (!m_state.m_dicUser.TryGetValue(strGuid, out user))
		{
			user = new SUser();
			m_state.m_dicUser[strGuid] = user;
		}
		return user;
	}

	void Save()
	{
		Directory.CreateDirectory(m_strDataFolder);
		File.WriteAllText(Path.Combine(m_strDataFolder, STATE_FILE), JsonSerializer.Serialize(m_state, s_jsonOptions));
	}

	static DateTime WeekStart(DateTime dtNow)
	{
		return dtNow.Date.AddDays(-(((int)dtNow.DayOfWeek + 6) % 7));
	}

	static bool IsOlder(string strVersion, string strServerVersion)
	{
		Version version, serverVersion;
		return Version.TryParse(strVersion, out version) && Version.TryParse(strServerVersion, out serverVersion) && version < serverVersion;
	}

	// A file of the data folder given to the constructor, else the one shipped in GameServerData/.
	string ReadDataFile(string strName)
	{
		foreach (string strFolder in new[] { m_strDataFolder, m_strShippedFolder })
		{
			string strFile = Path.Combine(strFolder, strName);
			if (File.Exists(strFile))
				return File.ReadAllText(strFile).Trim();
		}
		return null;
	}

	// The WWWForm fields, sent as application/x-www-form-urlencoded.
	static Dictionary<string, string> ReadForm(HttpListenerRequest request)
	{
		Dictionary<string, string> dicForm = new Dictionary<string, string>();
		string strBody = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();

		foreach (string strPair in strBody.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int iEqual = strPair.IndexOf('=');
			if (0 < iEqual)
				dicForm[WebUtility.UrlDecode(strPair.Substring(0, iEqual))] = WebUtility.UrlDecode(strPair.Substring(iEqual + 1));
		}
		return dicForm;
	}
}
