/*
 * Runs as a persistent startup object. Start keeps it across scene loads, stops screen dimming and
 * sleep, and sets the frame rate. In test mode it then logs in and loads Title directly. Otherwise
 * it sets up the store, social, ad and logging plugins, checks the app version, and loads Title
 * asynchronously after a two-second coroutine. Update makes the screen follow the device's
 * landscape side and forces a garbage collection every 60 frames. On pause it schedules stamina
 * and daily-reward push notifications. Native callbacks set the account name, IP and event-package
 * flag, and the IP lookup ends in login.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Net;
using System.Text.RegularExpressions;

public class Orientation : MonoBehaviour {
    DeviceOrientation m_orientation;
    private bool m_bRestoreItem;
    
    private string AdMobPublisherId = "YOUR_ADMOB_PUBLISHER_ID"; // 이전에 메모해놓은 Admob 에서발급한 Publisher ID(A14xxxxxxxxxxx)을 넣어줍니다.

    void Start() 
	{
        // DontDestroyOnLoad keeps this component alive, so the pause, quit and alert handlers
        // still run after Title and later scenes load.
        DontDestroyOnLoad(this);
        GameSetting.instance.CleanPush();
        iPhoneSettings.screenCanDarken = false;
        Screen.sleepTimeout = 0;
        Application.targetFrameRate = GameSetting.FPS;

        // 테스트 모드 작동
        if (GameManager.instance.Test())
        {
            // Test mode returns before the internet check, the alert subscription, plugin setup
            // and the version check.
            NetworkManager.instance.LogIn();
            GameSetting.instance.S_CURRENTSCENE = "Title";
            Application.LoadLevel("Title");
            return;
        }
        if (!GameSetting.instance.CanInternet())
        {
            PopUpInternet();
        }
        // The handler unsubscribes itself on its first button click, whichever alert that click
        // came from.
        EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
        SetPlugin();
        SetVersion();
    }
    void NoticePush()
    {
    }
    void PopUpInternet()
    {
        EtceteraAndroid.showAlert(Language.Get("pupup_internet"), Language.Get("pupup_internettext"), Language.Get("pupup_internetok"));
    }
    void Update()
    {
        // Every 60th frame forces a full collection, for example about once a second when the game
        // runs at 60 fps.
        if (Time.frameCount % 60 == 0)
        {
            System.GC.Collect();
        }
        // Only the two landscape device readings change the screen; portrait, face-up and unknown
        // readings keep the current orientation, and the inner checks skip setting an unchanged
        // value.
        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
        {
            if (Screen.orientation != ScreenOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
        }
        else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
        {
            if (Screen.orientation != ScreenOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }
        }
    }
    IEnumerator NextLevel()
    {

        // Started at the end of SetPlugin, so Title loads two seconds after setup without blocking
        // Start.
        yield return new WaitForSeconds(2.0f);
        GameSetting.instance.S_CURRENTSCENE = "Title";
        Application.LoadLevelAsync("Title");
    }
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            string time = GameManager.instance.StaminaTime;
            GameSetting.instance.DestoryAd();
            GameSetting.instance.CleanPush();
            // A stamina push is scheduled only while stamina is below MAX_STAMINA.
            if (GameSetting.MAX_STAMINA > GameManager.instance.Stamina)
            {
                int iTimeSever = 0;

                //서버 시간 설정 지우지 마시오.
                TimeSpan times = GameManager.instance.GoalTime - System.DateTime.Now;
                // The delay is the seconds left until GoalTime plus MAX_STAMINATIME minutes per
                // missing point. For example, GoalTime 90 s away, MAX_STAMINATIME 10 and 2 missing
                // points give 90 + 1200 = 1290 seconds.
                iTimeSever = (int)times.TotalSeconds;
				int iSiminaCount = GameSetting.MAX_STAMINA - GameManager.instance.Stamina;
                DateTime DtStamina = System.DateTime.Now.AddMinutes(GameSetting.MAX_STAMINATIME * iSiminaCount);
                times = DtStamina - System.DateTime.Now;
                iTimeSever += (int)times.TotalSeconds;
                GameSetting.instance.SetPush(iTimeSever, Language.Get("notice_push_popup01"), "GunZombie:Halloween", PushList.STAMINA);
            }
            // The daily push is scheduled on every pause for 18:00 on tomorrow's date, so pausing
            // at 21:30 sets it 20.5 hours (73800 s) ahead.
            DateTime TimeDaily = System.DateTime.Now.AddDays((double)1);
            DateTime dtDailyPush = new DateTime(TimeDaily.Year, TimeDaily.Month, TimeDaily.Day, 18, 0, 0);
            TimeSpan tsDailyPush = dtDailyPush - System.DateTime.Now;
            GameSetting.instance.SetPushDaily((int)tsDailyPush.TotalSeconds, Language.Get("notice_push_popup04"), "GunZombie:Halloween", PushList.DAILYREWARD);
        }
        else
        {
            // Resuming calls CleanPush, the same call the pause branch makes before it schedules
            // anything.
            GameSetting.instance.CleanPush();
        }
    }
    void SetPlugin()
    {
        LeaderBoardManager.instance.Init();
        LeaderBoardManager.instance.AchievementCreate();
        
        string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        GoogleIAB.init(publicKey);

        // init with your app_key and app_secret
        TwitterAndroid.init(
          GameSetting.instance.TWITTER_KEY,
          GameSetting.instance.TWITTER_SECRET,
          "twitterplugin");
		
		AdManager.Instance.ADMOB.CreateBanner("YOUR_ADMOB_BANNER_UNIT_ID", false, Admob.BannerType.iPhoneiPad_320x50, Admob.BannerPosition.BottomCenter); //Admob 배너 광고 생성

        LogManager.instance.Init();
        // Logs the id of the level matching the stored experience before the Title load starts.
        Level level = GameManager.instance.GetLevel(GameManager.instance.UserExp);
        LogManager.instance.LevelCount(level.iId);
        StartCoroutine(NextLevel());

    }
  
    void NotiGalaxyNote()
    {
        GameSetting.instance.IS_GALAXYNOTE = true;
    }    
    /// <summary>
    /// Account 저장
    /// </summary>
    /// <param name="strName">Email 형식</param>
    void SetAccountName(string strName)
    {
        // Keeps only the text before the first '@'. A name without '@' makes IndexOf return -1,
        // and Remove then throws ArgumentOutOfRangeException.
        int iFirst = strName.IndexOf("@");
        GameSetting.instance.ACCOUNT_NAME = strName.Remove(iFirst);
        // Outside test mode, login in this class happens only at the end of SetMyIp, which is
        // started here.
        StartCoroutine(SetMyIp());
    }
    void isAvailableIntent(string strState)
    {
        // This is an exact, case-sensitive compare; any other text, including "true", clears
        // ZooZooBubbleEventPackage.
        if (strState == "True")
        {
            GameManager.instance.ZooZooBubbleEventPackage = true;
        }
        else
        {
            GameManager.instance.ZooZooBubbleEventPackage = false;
        }
    }
    IEnumerator SetMyIp()
    {
        WWW MyIp = new WWW(NetworkManager.instance.strIpMyIpAdress);
        yield return MyIp;
        if (MyIp.error == null)
        {
            string strDownloadString = MyIp.text;

            // The pattern takes the first run of four dot-separated digit groups; because \d* also
            // matches empty groups, even "..." counts as a match.
            string getIpRegex = @"\d*\.\d*\.\d*\.\d*";
            Regex r = new Regex(getIpRegex);

            Match m = r.Match(strDownloadString);
            if (m.Success)
            {
                NetworkManager.instance.strMyIp = m.Value;
            }
            else
            {
                // With no match, or after a request error in the else branch below, the first
                // address resolved for the local host name is used.
                strDownloadString = (Dns.Resolve(Dns.GetHostName()).AddressList[0]).ToString();
                NetworkManager.instance.strMyIp = strDownloadString;
            }
        }
        else
        {
            string strDownloadString = (Dns.Resolve(Dns.GetHostName()).AddressList[0]).ToString();
            NetworkManager.instance.strMyIp = strDownloadString;
        }
        // Login runs on every path, after strMyIp has been set.
        NetworkManager.instance.LogIn();
        NetworkManager.instance.m_bAccountLogin = true;
    }
    void PopUpUpdate()
    {
        EtceteraAndroid.showAlert(Language.Get("update_title"), Language.Get("update_subscrip"), Language.Get("update_no"), Language.Get("update_yes"));
    }
    IEnumerator GetVersion()
    {
        WWWForm form = new WWWForm();
        // Posts fixed version and category fields. Only a response body of exactly "true" shows
        // the update alert, and a failed request shows nothing.
        form.AddField("Version", "2.2");
        form.AddField("Category", "gunzombie.Google");

        WWW vs_Check = new WWW(NetworkManager.instance.strlpVersionCheck, form);

        yield return vs_Check;
        if (vs_Check.error == null)
        {
            //"result" == true 새로운 버전 존재
            if (vs_Check.text == "true")
            {
                PopUpUpdate();
            }
        }
    }
    void SetVersion()
    {
        StartCoroutine(GetVersion());
    }
    void OnApplicationQuit()
    {
        // Quitting while the Game1 scene is loaded costs one stamina point.
        if ("Game1" == Application.loadedLevelName)
        {
            GameManager.instance.Stamina--;
        }
        GameManager.instance.GpDissemination = 0;
        NetworkManager.instance.LogOut();
    }
    void alertButtonClickedEvent(string positiveButton)
    {
        // positiveButton will be null if the "external" button was pressed
        if (Language.Get("update_yes") == positiveButton)
        {
            // Reached only when the clicked button's text equals the localized update_yes label,
            // so only the update alert's yes button opens the store listing for PACKAGENAME.
            Application.OpenURL("market://details?id=" + GameSetting.instance.PACKAGENAME);
        }

        // Any click unsubscribes, so a later alert reaches this handler only if it is subscribed
        // again.
        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
    }
}
