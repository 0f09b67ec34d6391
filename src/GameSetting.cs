/*
 * Holds the game's fixed tuning values, per-store identifiers and shared helpers behind one lazily
 * built instance. The first read of instance builds the object. Its constructor picks the platform
 * and the static screen width, and SetCategory then overwrites the store-dependent strings by
 * indexing parallel arrays with the constant eCategory. Item helpers read GameManager data to fill
 * icon labels, while flags, trophies and indicator marks live in PlayerPrefs and its encrypted and
 * array variants. FastNextLevel and NextLevel both call CheckStamina first, which charges or
 * refuses stamina before the camera fades and the target scene loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using BuildParameters;

public class GameSetting
{
    public const string TITLE = "GunZombie:Halloween";
    public const int FPS = 60;
    public const string FACEBOOK_IMAGE = "http://gamestudio.example/icon.png";
    /// <summary>
    /// Compile-time store choice. SetCategory casts it to int and uses it as the index into each of
    /// its four-entry arrays, so this one value picks every store-specific string at once.
    /// </summary>
    public const CATEGORY eCategory = CATEGORY.ANDROID_GOOGLE;

    public const int MAXVIEW_BOMB = 999;
    public const int MAXVIEW_BLITTIME =  999;
    public const int MAXVIEW_GP = 9999999;
    public const int MAXCOMBO_GPCOUNT = 50;
    public const int MAXVIEW_STAMINA = 999;
    public const int MAXVIEW_BADGE = 999;

    public const int GP_STAMINA = 1000;
    public const int GP_BULLETTIME = 5000;
    public const int GP_GRENADE = 15000;
    public const int MAX_DAILYBUFF = 5;

    /// <summary>
    /// Length of the stored trophy array. GetScoreThropy returns indexes 0 to 18, which fits this
    /// count of 19.
    /// </summary>
    public const int MAXTHROPY = 19;

    public const float FADE_TIME = 0.3f;

    /// <summary>
    /// Sizes the four BERSERK_ arrays below; each initializer must list exactly this many values or
    /// the array creation does not compile.
    /// </summary>
    public const int MAX_BERSERK = 3;
    public const float HELLGATE_ENERGY = 0.3f;

    public const string GACHA_GUNNAME_1 = "M870";
    public const string GACHA_GUNNAME_2 = "SPAS-12";
    public const string GACHA_GUNNAME_3 = "AN-94";
    public const string GACHA_GUNNAME_4 = "M1014";

    public const int OFF_BUTTON = 0;
    public const int ON_BUTTON = 1;
    /// <summary>
    /// Static and writable, unlike the constants around it. Every GameSetting constructor
    /// overwrites it with 480 on iPhone and 534 elsewhere, and getScreenDensity divides the real
    /// screen width by it.
    /// </summary>
    static public float SCREEN_WIDTH = 534f;

    public const float SCROLL_MOVETIME = 0.15f;

    public const int MAX_STAMINA = 5;
    public const int STARTTIME_STAMINA = 4;
    public const int MAX_STAMINATIME = 8;
    public const float MAX_MOVEVALUE = 6f;

    public const string MISSION_EXPERT = "popup_text05";
    public const string MISSION_NIGHTMARE = "popup_text06";

    public const int MAX_SET = 5;

    public const int MAX_GAMESTAGE = 30;
    /// <summary>
    /// Entering the game scene on this stage skips the zero-stamina refusal in CheckStamina.
    /// </summary>
    public const int TUTORIAL_GAMESTAGE = 0;
    /// <summary>
    /// CheckStamina treats this stage specially: leaving the game scene on it goes through the
    /// once-a-day rule in DailyStamina instead of a plain one-point charge.
    /// </summary>
    public const int HELLGATE_GAMESTAGE = 32;
    public const int NON_SELECT = -1;

    public const int MAX_DAILYFACEBOOK_BONUS = 3;

    public const int MAX_DAILYTWITTER_BONUS = 3;

    public const string S_SELECT = "Select";
    public const string S_MISSION = "mission";
    public const string S_RESULT = "Result";
    public const string S_RESULTHELLAGATE = "ResultHellGate";
    /// <summary>
    /// CheckStamina compares both the currently loaded scene and the target scene against this
    /// name.
    /// </summary>
    public const string S_GAME = "Game1";
    public const string S_TITLE = "Title";
    public const string S_STORE = "store";

    public const string P_LEVEL = "Level";
    public const string P_DAILY = "Daily";

    public const string ACT = "ACT";
    public const string SURVIVAL = "SURVIVAL";

    public const float SMALLITEM_INTERVAL = 30;
    /// <summary>
    /// Prefix for icon resource paths. ItemIconTex appends the item type number and, for small
    /// icons, "Small".
    /// </summary>
    public const string ITEM_ADDRESS = "Textures/Items/Ui_storeitem_";

    /// <summary>
    /// Top level for damage and health items in IsMaxLevel. CanTrophyHellGateMode also reuses this
    /// 10 as its trophy-count threshold.
    /// </summary>
    public const int MAXITEM_LEVELUP = 10;
    public const int MAXITEM_LEVELUP_RATEOF_FIRE = 3;
    public const int MAXITEM_LEVELUP_GPPLUS = 3;

    /// <summary>
    /// Highest difficulty index. The difficulty arrays are one longer, so they hold indexes 0 to 4.
    /// </summary>
    public const int MAX_DIFICULTY = 4;

    /// <summary>
    /// Each indicator name doubles as the PlayerPrefs key that CanIndicate reads and SetIndicate
    /// writes.
    /// </summary>
    public const string INDICATE_STAT = "INDICATE_STAT";
    public const string INDICATE_OBJECTIVE = "INDICATE_OBJECTIVE";
    public const string INDICATE_STORE = "INDICATE_STORE";
    public const string INDICATE_FACEBOOKLIKE = "INDICATE_FACEBOOKLIKE";
    public const string INDICATE_GUN_INFO = "INDICATE_GUN_";
    public const string INDICATE_TROPHY = "INDICATE_TROPHY";
    public const string INDICATE_DAILYQUEST = "INDICATE_DAILYQUEST";
    public const string INDICATE_SUPPLY = "INDICATE_SUPPLY";
    public const string INDICATE_HOTTIME = "INDICATE_HOTTIME";

    public const string INDICATE_HELLGATE = "INDICATE_HELLGATE";

    public const string INDICATE_STARTBONUS = "INDICATE_STARTBONUS";

    public const string INDICATE_THROPY_10K = "INDICATE_THROPY_10K";
    public const string INDICATE_THROPY_30K = "INDICATE_THROPY_30K";
    public const string INDICATE_THROPY_50K = "INDICATE_THROPY_50K";

    public const string INDICATE_ZOOZOOBUBBLE = "INDICATE_ZOOZOOBUBBLE";

    #region GameItem Varialbe
    public bool IS_GALAXYNOTE = false;
    #endregion
    /// <summary>
    /// Starts as WINDOW and keeps that value on any platform the constructor does not match as
    /// iPhone or Android.
    /// </summary>
    public PLATFORM APPLICATION_PLATFORM = PLATFORM.WINDOW;

    #region Variable
    public string FACEBOOK_INIT = "FACEBOOK_APP_ID";
    public string FACEBOOK_LINK = "http://www.facebook.com/pages/iGun-Zombie/000000000000001";
    public string GAMEURL = "http://gamestudio.example/igunzombie";
    public string VERSIONURL = "http://gamestudio.example/iphoneversion.php";
    public string PACKAGENAME = "com.gamestudio.igunzombiePremium";
    public string FACEBOOK_MENT = " in the GunZombie";

    /// <summary>
    /// Filled by SetCategory with a resource path for the selected store; empty until then.
    /// </summary>
    public string STR_ACHIEVEMENT = string.Empty;
    public string STR_ITEMDATA = string.Empty;

    public string ADMOB_ID = "ADMOB_ID";
    public string FLURRY_ID = "FLURRY_API_KEY";

    public string TWITTER_KEY = "TWITTER_CONSUMER_KEY";
    public string TWITTER_SECRET = "TWITTER_CONSUMER_SECRET";
    public string STR_TWITTEERADD = "FPS Game #GUNZOMBIE:HALLOWEEN";

    public string FACEBOOK_LIKE = "http://m.facebook.com/pages/iGun-Zombie/000000000000001";
    public string ITUNES_REVIEW_URL = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=463241286";

    public Color FADE_START = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    public Color FADE_END = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    public Color OK_COLOR = new Color(0.54f, 1.0f, 0.011f, 1.0f);
    public Color NO_COLOR = new Color(0.862f, 0.862f, 0.862f, 0.35f);

    public Color OK_OBJECTIVE = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    public Color NO_OBJECTIVE = new Color(0.2148f, 0.2148f, 0.2148f, 0.5f); 

    public string S_NEXTSCENE = S_GAME;
    public string S_PRESCENE;
    public string S_CURRENTSCENE;

    /// <summary>
    /// The four berserk tables are parallel and share one index from 0 to MAX_BERSERK - 1. For
    /// example, index 2 reads 1.5, 0.3, 0.5 and 0.6 across them.
    /// </summary>
    public float[] BERSERK_DAMAGE = new float[MAX_BERSERK] { 0.5f, 1f, 1.5f };
    public float[] BERSERK_RATE = new float[MAX_BERSERK] { 0.1f, 0.2f, 0.3f };
    public float[] BERSERK_DEFENSE = new float[MAX_BERSERK] { 0.8f, 0.7f, 0.5f };
    public float[] BERSERK_SCORE = new float[MAX_BERSERK] { 0.2f, 0.4f, 0.6f };

    public bool m_bUpdateNewViewState = false;
    public bool m_bUpdateNewState = false;

    public bool m_bMissionItemAD = false;
    public int m_iMissionImteAD = 0;

    /// <summary>
    /// Difficulty label keys and tint colors share one index. Index 4, the last, pairs
    /// "select_difficulty5" with half-transparent pure red.
    /// </summary>
    public string[] DIFFICULTY_STRING = new string[MAX_DIFICULTY + 1] { "select_difficulty1", "select_difficulty2", "select_difficulty3", "select_difficulty4", "select_difficulty5" };
    public Color[] DIFFICULTY_COLOR = new Color[MAX_DIFICULTY + 1] { new Color(16f / 255f, 119f / 255f, 118f / 255f, 0.5f), new Color(128f / 255f, 120f / 255f, 0f, 0.5f), new Color(128f / 255f, 64f / 255f, 0f, 0.5f), new Color(128f / 255f, 0f, 0f, 0.5f), new Color(1f, 0f, 0f, 0.5f) };

    public string ACCOUNT_NAME = "GUN_ZOMBIE";

    #endregion
    /// <summary>
    /// Purchase gate: PurchaseItem only calls the store when this is true, and it starts false.
    /// </summary>
    bool m_bCanItem = false;
    public bool CAN_ITEM { get { return m_bCanItem; } set { m_bCanItem = value; } }

    /// <summary>
    /// Sets the platform enum and the shared static screen width from the running player.
    /// Store-dependent strings are not filled here; the instance getter calls SetCategory for that
    /// afterwards.
    /// </summary>
    public GameSetting()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            APPLICATION_PLATFORM = PLATFORM.IPHONE;
            GameSetting.SCREEN_WIDTH = 480;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            APPLICATION_PLATFORM = PLATFORM.ANDROID;
            GameSetting.SCREEN_WIDTH = 534;
        }
        else
        {
            GameSetting.SCREEN_WIDTH = 534;
        }
    }

    #region Singleton
    static GameSetting s_Instance = null;
    public static GameSetting instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GameSetting();
                // SetCategory writes through s_Instance rather than this, so it can only run after
                // the assignment above.
                s_Instance.SetCategory();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Overwrites the social links and share text, then takes one entry from each parallel array at
    /// index eCategory. All the arrays have four entries in the same store order, so adding a store
    /// means extending every array. An eCategory value above 3 would throw
    /// IndexOutOfRangeException.
    /// </summary>
    public void SetCategory()
    {
        FACEBOOK_LINK = "http://www.facebook.com/pages/Gun-Zombie-Hell-Gate/000000000000002";
        FACEBOOK_MENT = " in the GunZombie:Halloween";
        FACEBOOK_LIKE = "http://m.facebook.com/pages/Gun-Zombie-Hell-Gate/000000000000002";
        string[] Url = { "http://gamestudio.example/gunzombiehalloween", "http://gamestudio.example/gunzombiehalloween", "http://m.tstore.co.kr/userpoc/mp.jsp?pid=0000311954","ANDROID_AMAZON" };
        string[] Url_Package = { "com.gamestudio.gunzombiehalloween", "com.gamestudio.gunzombieHalloweenGoogle", "com.gamestudio.gunzombieHalloweenTstore","com.gamestudio.gunzombieHalloweenAmazon" };
        string[] Version_Url = { "IPHONE_IOS", "ANDROID_GOOGLE", "ANDROID_TSTORE","ANDROID_AMAZON" };

        string[] Achievement_title = { "Scripts/AchievementTitle_IPhoneGunZombieHellgate", "Scripts/AchievementTitle_Google", "Scripts/AchievementTitle_Google","Scripts/AchievementTitle_Google" };
        string[] AdmobID = { "ADMOB_ID_IOS", "ADMOB_ID_GOOGLE", "ADMOB_ID_TSTORE","ADMOB_ID_AMAZON" };
        string[] FlurryID = { "FLURRY_API_KEY_IOS", "FLURRY_API_KEY_GOOGLE", "FLURRY_API_KEY_TSTORE","FLURRY_API_KEY_AMAZON" };

        string[] item_data = { "Scripts/ItemIosHalloween", "Scripts/ItemAndroidHalloween", "Scripts/ItemTstoreHalloween","Scripts/ItemAmazonHalloween" };

        s_Instance.GAMEURL = Url[(int)eCategory];
        s_Instance.PACKAGENAME = Url_Package[(int)eCategory];
        s_Instance.VERSIONURL = Version_Url[(int)eCategory];
        
        s_Instance.STR_ACHIEVEMENT = Achievement_title[(int)eCategory];
        s_Instance.ADMOB_ID = AdmobID[(int)eCategory];
        s_Instance.STR_ITEMDATA = item_data[(int)eCategory];
        s_Instance.FLURRY_ID = FlurryID[(int)eCategory];
    }
    #endregion

    #region GetAndSet
    public string STR_PURCHASEITEM { get { return m_strPurchaseItem; } }
    string m_strPurchaseItem;
    /// <summary>
    /// Records the requested product id every time, even when purchasing is off. It returns
    /// CAN_ITEM, so the caller learns whether purchaseProduct was called.
    /// </summary>
    public bool PurchaseItem(string strItem, string strShotgunName = "")
    {
        m_strPurchaseItem = strItem;

        if (CAN_ITEM)
        {
            GoogleIAB.purchaseProduct(m_strPurchaseItem);
        }
        return CAN_ITEM;
    }

    public Texture2D ItemIconTex(bool bBig, int iType)
    {
        // Example: type 3 with bBig false builds the path "Textures/Items/Ui_storeitem_3Small".
        string strFile = ITEM_ADDRESS + iType.ToString();
        if (!bBig)
        {
            strFile += "Small";
        }
        // A missing resource yields null; the direct cast throws if the loaded asset is not a
        // Texture2D.
        return (Texture2D)Resources.Load(strFile);
    }
    /// <summary>
    /// A purchased item reports its own rate. For an unpurchased item, it looks up the GameManager
    /// entry of the same type with an id one lower, so an unbought id 4 shows the rate of id 3. An
    /// unbought item with iId 1 asks for id 0.
    /// </summary>
    public float GetItemRate(SItem Idata)
    {
        float fRe = 0;
        if (Idata.Purchased)
        {
            fRe = Idata.fRate;
        }
        else
        {
            SItem sItem = GameManager.instance.GetItem(Idata.iType, Idata.iId - 1);
            fRe = sItem.fRate;
        }
        return fRe;
    }
    /// <summary>
    /// Writes the label on gObj's child "Text_ItemText". That child must exist, or FindChild
    /// returns null and the call throws.
    /// </summary>
    public void SetIconCount(SItem Idata, GameObject gObj)
    {
        // Level-up items show their rate as a percentage; for example, 0.5 becomes "50%".
        if (IsLevelUpItem(Idata))
        {
            float fRate = GetItemRate(Idata);
            TextMesh txtText = gObj.transform.FindChild("Text_ItemText").GetComponent<TextMesh>();
            txtText.text = (fRate * 100f).ToString() + "%";
        }
        else
        {
            // Consumables show the player's stock. Bullet time, grenade and stamina are read from
            // GameManager, any other consumable shows 0, and counts above 999 display as 999.
            if (Idata.bConsume)
            {
                int iCount = 0;
                if (Idata.iType == (int)ITEM.ITEM_BULLETTIME)
                {
                    iCount = GameManager.instance.BlitTime;
                }
                else if (Idata.iType == (int)ITEM.ITEM_GRENADE)
                {
                    iCount = GameManager.instance.Grenade;
                }
                else if (Idata.iType == (int)ITEM.ITEM_STAMINA)
                {
                    iCount = GameManager.instance.Stamina;
                }
                if (999 < iCount)
                {
                    iCount = 999;
                }
                gObj.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = iCount.ToString();
            }
            else
            {
                // Items that are neither level-up nor consumable hide the label rather than
                // clearing its text.
                gObj.transform.FindChild("Text_ItemText").renderer.enabled = false;
            }
        }
    }
    /// <summary>
    /// These four stat-upgrade types are the ones SetIconCount labels with a percentage rate
    /// instead of a count.
    /// </summary>
    public bool IsLevelUpItem(SItem sItem)
    {
        if (sItem.iType == (int)ITEM.ITEM_GUNDAMAGEUP)
        {
            return true;
        }
        if (sItem.iType == (int)ITEM.ITEM_HEALTHUP)
        {
            return true;
        }
        if (sItem.iType == (int)ITEM.ITEM_RATEOFFIRE)
        {
            return true;
        }
        if(sItem.iType == (int)ITEM.ITEM_GP_PLUS)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Max level needs an exact id match: 10 for damage and health, 3 for rate of fire and GP plus.
    /// Ids past the cap, or any other type, return false.
    /// </summary>
    public bool IsMaxLevel(SItem sItem)
    {
        if (sItem.iType == (int)ITEM.ITEM_GUNDAMAGEUP && sItem.iId == MAXITEM_LEVELUP)
        {
            return true;
        }
        if (sItem.iType == (int)ITEM.ITEM_HEALTHUP && sItem.iId == MAXITEM_LEVELUP)
        {
            return true;
        }
        if (sItem.iType == (int)ITEM.ITEM_RATEOFFIRE && sItem.iId == MAXITEM_LEVELUP_RATEOF_FIRE)
        {
            return true;
        }
        if (sItem.iType == (int)ITEM.ITEM_GP_PLUS && sItem.iId == MAXITEM_LEVELUP_GPPLUS)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Consumables never get the small icon, even when equipped; other items get it only while
    /// equipped.
    /// </summary>
    public bool HasSmallIcon(SItem Idata)
    {
        if (Idata.bConsume)
        {
            return false;
        }
        if (Idata.Equip)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Stored as a plain PlayerPrefs int of 1 or 0; any stored value other than 1 reads as false.
    /// </summary>
    public bool DataTrans
    {
        get { if (PlayerPrefs.GetInt("DataTrans", 0) == 1) { return true; } else { return false; } }
        set { if (value) { PlayerPrefs.SetInt("DataTrans", 1); } else { PlayerPrefs.SetInt("DataTrans", 0); } }
    }
    /// <summary>
    /// Same 1/0 scheme as DataTrans, but kept through EncryptedPlayerPrefs; Ad reads it before
    /// showing a banner.
    /// </summary>
    public bool ADFREE
    {
        get { if (EncryptedPlayerPrefs.GetInt("ADFREE", 0) == 1) { return true; } else { return false; } }
        set { if (value) { EncryptedPlayerPrefs.SetInt("ADFREE", 1); } else { EncryptedPlayerPrefs.SetInt("ADFREE", 0); } }
    }
    public bool PREMIUM_BONUS
    {
        get { if (EncryptedPlayerPrefs.GetInt("PREMIUM_BONUS", 0) == 1) { return true; } else { return false; } }
        set { if (value) { EncryptedPlayerPrefs.SetInt("PREMIUM_BONUS", 1); } else { EncryptedPlayerPrefs.SetInt("PREMIUM_BONUS", 0); } }
    }

    /// <summary>
    /// Shows a native Android progress dialog with an empty title and the localized "load_title"
    /// text. The scene methods call it only when the target is Select.
    /// </summary>
    public void ProgressLoad()
    {
        EtceteraAndroid.showProgressDialog(string.Empty, Language.Get("load_title"));
    }

    /// <summary>
    /// Ratio of real pixel width to the design width; for example, a 1068-pixel-wide Android screen
    /// against 534 gives 2.0.
    /// </summary>
    private float getScreenDensity()
    {
        return Screen.width / SCREEN_WIDTH;
    }


    /// <summary>
    /// Shows the banner only while ADFREE reads false.
    /// </summary>
    public void Ad(float fLeft, bool bUp)
    {
        if (!ADFREE)
        {
            AdManager.Instance.ADMOB.ShowBanner();
        }    
    }
    /// <summary>
    /// Hides the banner whether or not ADFREE is set.
    /// </summary>
    public void DestoryAd()
    {    
        AdManager.Instance.ADMOB.HideBanner();
    }

    /// <summary>
    /// An indicator is shown until its key holds 1. A missing key reads as 0, so new indicators
    /// start visible.
    /// </summary>
    public bool CanIndicate(string strIndicate)
    {
        if (PlayerPrefs.GetInt(strIndicate, 0) == 1)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Writing true marks the indicator as seen, which makes CanIndicate return false; writing
    /// false makes it show again.
    /// </summary>
    public void SetIndicate(string strIndicate, bool bOn)
    {
        if (bOn)
        {
            PlayerPrefs.SetInt(strIndicate, 1);
        }
        else
        {
            PlayerPrefs.SetInt(strIndicate, 0);
        }
    }
    #endregion

    /// <summary>
    /// Stored through EncryptedPlayerPrefs and read as 0 when missing.
    /// </summary>
    public int GunMaster
    {
        get { return EncryptedPlayerPrefs.GetInt("GunMaster",0); }
        set { EncryptedPlayerPrefs.SetInt("GunMaster", value); }
    }
    /// <summary>
    /// Reads call PlayerPrefsX with the key "TrophyData", 0 and MAXTHROPY; writes store the given
    /// array under the same key.
    /// </summary>
    public int[] TrophyData
    {
        get { return PlayerPrefsX.GetIntArray("TrophyData", 0, MAXTHROPY); }
        set { PlayerPrefsX.SetIntArray("TrophyData", value); }
    }
    /// <summary>
    /// Maps a score to a trophy index with inclusive thresholds checked from the top down, so the
    /// first match wins. For example, 12999 gives 3, 13000 gives 4, and 1000000 or more gives 18.
    /// Scores below 3000 return -1, which callers must check before using the result as an index
    /// into TrophyData.
    /// </summary>
    public int GetScoreThropy(int iScore)
    {
        int iReturn = -1;

        if (1000000 <= iScore)
            iReturn = 18;
        else if (900000 <= iScore)
            iReturn = 17;
        else if (800000 <= iScore)
            iReturn = 16;
        else if (700000 <= iScore)
            iReturn = 15;
        else if (600000 <= iScore)
            iReturn = 14;
        else if (500000 <= iScore)
            iReturn = 13;
        else if (400000 <= iScore)
            iReturn = 12;
        else if (300000 <= iScore)
            iReturn = 11;
        else if (200000 <= iScore)
            iReturn = 10;
        else if (100000 <= iScore)
            iReturn = 9;
        else if (50000 <= iScore)
            iReturn = 8;
        else if (30000 <= iScore)
            iReturn = 7;
        else if (20000 <= iScore)
            iReturn = 6;
        else if (15000 <= iScore)
            iReturn = 5;
        else if (13000 <= iScore)
            iReturn = 4;
        else if (10000 <= iScore)
            iReturn = 3;
        else if (8000 <= iScore)
            iReturn = 2;
        else if (5000 <= iScore)
            iReturn = 1;
        else if (3000 <= iScore)
            iReturn = 0;
        return iReturn;
    }
    /// <summary>
    /// Sums trophy counts over ranges from index 3, 7 and 8 to the end, then tests the highest mode
    /// first against MAXITEM_LEVELUP (10). Example: a count of 6 at index 3 and 4 at index 7 gives
    /// sums of 10, 4 and 0, so the result is NIGHTMARE.
    /// </summary>
    public HELLGATEMODE CanTrophyHellGateMode()
    {
        HELLGATEMODE eReturn = HELLGATEMODE.NORMAL;
        // Reads the stored array through instance rather than this, so it uses the singleton's
        // data.
        int[] arrTrophy = GameSetting.instance.TrophyData;

        int iNightmareTrophy = 0;
        int iHellTrophy = 0;
        int iInfernoTrophy = 0;

        for (int i = 3; i < arrTrophy.Length; i++)
        {
            iNightmareTrophy += arrTrophy[i];
        }
        for (int i = 7; i < arrTrophy.Length; i++)
        {
            iHellTrophy += arrTrophy[i];
        }
        for (int i = 8; i < arrTrophy.Length; i++)
        {
            iInfernoTrophy += arrTrophy[i];
        }

        if (iInfernoTrophy >= MAXITEM_LEVELUP)
        {
            eReturn = HELLGATEMODE.INFERNO;
        }
        else if (iHellTrophy >= MAXITEM_LEVELUP)
        {
            eReturn = HELLGATEMODE.HELL;
        }
        else if(iNightmareTrophy >= MAXITEM_LEVELUP)
        {
            eReturn = HELLGATEMODE.NIGHTMARE;
        }
        return eReturn;
    }
    /// <summary>
    /// Uses strict comparisons, unlike GetScoreThropy's inclusive ones: 10000 gives "8K", while
    /// GetScoreThropy(10000) gives 3. Scores of 3000 or less return an empty string, and anything
    /// above 100000 gives "100K".
    /// </summary>
    public string GetScoreName(int iScore)
    {
        string strReturn = string.Empty;

        if (100000 < iScore)
            strReturn = "100K";
        else if (50000 < iScore)
            strReturn = "50K";
        else if (30000 < iScore)
            strReturn = "30K";
        else if (20000 < iScore)
            strReturn = "20K";
        else if (15000 < iScore)
            strReturn = "15K";
        else if (13000 < iScore)
            strReturn = "13K";
        else if (10000 < iScore)
            strReturn = "10K";
        else if (8000 < iScore)
            strReturn = "8K";
        else if (5000 < iScore)
            strReturn = "5K";
        else if (3000 < iScore)
            strReturn = "3K";
        return strReturn;
    }
    /// <summary>
    /// The trailing 0 in the pattern makes zero print as "0". For example, 1234567 gives
    /// "1,234,567", with the group separator taken from the current culture.
    /// </summary>
    public string CommaCount(int iCount)
    {
        return string.Format("{0:#,0}", iCount);
    }
    /// <summary>
    /// True for any reachability state except NotReachable.
    /// </summary>
    public bool CanInternet()
    {        
        bool bReturn = false;
        if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
        {
            bReturn = true;
        }
        return bReturn;
    }
    /// <summary>
    /// Calls the reset before the immediate ask; the prompt text comes from the localized
    /// "ask_reward" key, with an empty second text.
    /// </summary>
    public void AskForReview()
    {
        EtceteraAndroid.resetAskForReview();
        EtceteraAndroid.askForReviewNow(Language.Get("ask_reward"), string.Empty, false);
    }

    /// <summary>
    /// Gives only the suffix, from the last digit: 21st, 22nd, 23rd; 11, 12 and 13 get "th".
    /// </summary>
    public string GetRankString(int iRank)
    {
        string strRank = string.Empty;
        // Trace: 112 % 100 / 10 is 1, so the digit becomes 0 and gives "th". For 23, 23 % 100 / 10
        // is 2, so 23 % 10 = 3 gives "rd". A negative rank yields a negative digit and falls
        // through to "th".
        int iLastDigit = (iRank % 100 / 10 == 1) ? 0 : iRank % 10;
        if(iLastDigit == 1)
        {
            strRank = "st";
        }
        else if(iLastDigit == 2)
        {
            strRank = "nd";
        }
        else if(iLastDigit == 3)
        {
            strRank = "rd";
        }
        else
        {
            strRank = "th";
        }

        return strRank;
    }

   
    /// <summary>
    /// Adds a new CameraFade on each call, sets an opaque black overlay and fades it to transparent
    /// over 1.5 seconds. Repeated calls add further components to the camera.
    /// </summary>
    public void FadeIn(GameObject objCamera)
    {
        CameraFade sFade = objCamera.AddComponent<CameraFade>();
        sFade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
        sFade.StartFade(GameSetting.instance.FADE_END, 1.5f);
    }
    /// <summary>
    /// Returns whether the scene change may go ahead, and charges stamina as a side effect when
    /// leaving the game scene.
    /// </summary>
    bool CheckStamina(GameObject objCamera, string strScene, GameObject objControl = null)
    {
        bool bReturn = true;
        // Snapshot taken before any charge, so a refused change can restore the exact value.
        int iStamina = GameManager.instance.Stamina;

        // A charge applies only when leaving the gameplay scene, outside the tutorial, for any
        // target except Result. For example, going from Game1 to Select costs one point, while
        // Game1 to Result costs nothing here.
        if ( (GameSetting.S_GAME == Application.loadedLevelName) && GameSet.STAGE_TUTORIAL == false && (GameSetting.S_RESULT != strScene))
        {
            // Hellgate runs are charged through the once-per-day rule instead of the flat point.
            if (GameManager.instance.Stage == HELLGATE_GAMESTAGE)
            {
                DailyStamina();
            }
            else
            {
                GameManager.instance.Stamina -= 1;
            }
        }

        // Entering the game scene is refused at zero or less stamina for every stage but the
        // tutorial; the charge above runs first, so leaving one game for another can spend the
        // last point and then be refused. A refused change is not made, so its charge is given
        // back and the run is paid once, when the game scene is really left.
        if (GameSetting.S_GAME == strScene && GameManager.instance.Stage != GameSetting.TUTORIAL_GAMESTAGE && GameManager.instance.Stamina <= 0)
        {
            GameManager.instance.Stamina = iStamina;
            GameObject objPopUp = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.MESSAGE, objControl, string.Empty);
            objPopUp.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.NeedStamina, "popup_text07");
            bReturn = false;
        }
        return bReturn;
    }   

    /// <summary>
    /// Compares today's local date, written as an eight-digit year-month-day integer, with the
    /// stored one. The first call on a new day only records the date; later calls that day each
    /// take one stamina point.
    /// </summary>
    void DailyStamina()
    {
        int iDate = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
        if (GameManager.instance.DailyStamina != iDate)
        {
            GameManager.instance.DailyStamina = iDate;
        }      
        else
        {   
            GameManager.instance.Stamina -= 1;
        }
    }
    /// <summary>
    /// Runs the stamina check first. When it passes, this starts a fade to FADE_START over
    /// FADE_TIME (0.3 s), shows the loading dialog when heading to Select, records the target in
    /// S_CURRENTSCENE and loads it with LoadLevel.
    /// </summary>
    public void FastNextLevel(GameObject objCamera, string strScene, GameObject objControl = null)
    {
        if(CheckStamina(objCamera, strScene, objControl))
        {
            CameraFade sFade = objCamera.AddComponent<CameraFade>();
            sFade.StartFade(GameSetting.instance.FADE_START, GameSetting.FADE_TIME);

            if (GameSetting.S_SELECT == strScene)
            {
                ProgressLoad();
            }
            S_CURRENTSCENE = strScene;
            Application.LoadLevel(strScene);
        }
    }

    /// <summary>
    /// Coroutine form of FastNextLevel with the same checks and order, but the scene loads through
    /// LoadLevelAsync. Its body runs only when driven as an iterator, such as through
    /// StartCoroutine. When the stamina check fails, it only yields one null.
    /// </summary>
    public IEnumerator NextLevel(GameObject objCamera, string strScene, GameObject objControl = null)
    {
        if (CheckStamina(objCamera, strScene, objControl))
        {
            CameraFade sFade = objCamera.AddComponent<CameraFade>();
            sFade.StartFade(GameSetting.instance.FADE_START, GameSetting.FADE_TIME);

            if (GameSetting.S_SELECT == strScene)
            {
                ProgressLoad();
            }
            S_CURRENTSCENE = strScene;
            yield return Application.LoadLevelAsync(strScene);
        }
        yield return null;
    }
    public string GetHellModeName(HELLGATEMODE eMode)
    {
        string strName = "NORMAL";
        switch (eMode)
        {
            case HELLGATEMODE.NORMAL:   strName = "NORMAL";   break;
            case HELLGATEMODE.HELL:     strName = "HELL";     break;
            case HELLGATEMODE.INFERNO:  strName = "INFERNO";  break;
            case HELLGATEMODE.NIGHTMARE: strName = "NIGHTMARE"; break;
        }
        // Any value not listed keeps the "NORMAL" default.
        return strName;
    }
    /// <summary>
    /// Calls the Java method cancelNotification on the current Unity Android activity, which must
    /// define that method.
    /// </summary>
    public void CleanPush()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("cancelNotification");
        }
    }
    /// <summary>
    /// Divides secondFromNow by FPS (60) with integer truncation and adds 1 before passing it to
    /// the activity's Alarm method; for example, 3600 gives 61 and 119 gives 2. Content goes before
    /// title in the argument list.
    /// </summary>
    public void SetPush(int secondFromNow, string strTitle, string strContent, int Index)
    {
        int iTimeOfOnce = secondFromNow / GameSetting.FPS;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("Alarm", new object[] { iTimeOfOnce + 1, strContent, strTitle, Index });
        }
    }
    /// <summary>
    /// Same call as SetPush but without the added 1: 3600 gives 60, and values under 60 give 0.
    /// </summary>
    public void SetPushDaily(int secondFromNow, string strTitle, string strContent, int Index)
    {
        int iTimeOfOnce = secondFromNow / GameSetting.FPS;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("Alarm", new object[] { iTimeOfOnce, strContent, strTitle, Index });
        }
    }
}
