/*
 * Defines shared vocabulary for packets: CDefStrValue holds string key constants, and four enums
 * give numbered codes for errors, operating systems, ranking positions and request kinds. The
 * types hold no state and call nothing. Each enum numbers its members implicitly from its first
 * explicit value and ends with a Count member one past the last real code.
 */
using UnityEngine;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Packet
{
    /// <summary>
    /// Each constant's text matches its identifier except ARRACCOUNTID, whose value carries
    /// underscores ("ARR_ACCOUNT_ID"). When matching keys, compare against the value, not the
    /// constant name.
    /// </summary>
    public static class CDefStrValue
    {
        public const string ACCOUNTID = "ACCOUNTID";
        public const string ARRACCOUNTID = "ARR_ACCOUNT_ID";
        public const string AUTORELOAD = "AUTORELOAD";
        public const string ARMORPIERBOMB = "ARMORPIERBOMB";
        public const string ASKEY = "ASKEY";
        public const string ACHIEVERATE = "ACHIEVERATE";
        public const string ARR_USER = "ARR_USER";
        public const string ARR_RANK = "ARR_RANK";
        public const string ARR_ASINFO = "ARR_ASINFO";
        public const string BOSSKILLCOUNT = "BOSSKILLCOUNT";
        public const string BULLETTIME = "BULLETTIME";
        public const string BERSERKLEVEL1 = "BERSERKLEVEL1";
        public const string BERSERKLEVEL2 = "BERSERKLEVEL2";
        public const string BERSERKLEVEL3 = "BERSERKLEVEL3";
        public const string DOWNCNT = "DOWNCNT";
        public const string ERRORCODE = "ERRORCODE";
        public const string EXP = "EXP";
        public const string GP_PLUS = "GP_PLUS";
        public const string GUID = "GUID";
        public const string GP = "GP";
        public const string GUNCOUNT = "GUNCOUNT";
        public const string GRENADE = "GRENADE";
        public const string HG_BESTSCORE = "HG_BESTSCORE";
        public const string HG_KILLCOUNT = "HG_KILLCOUNT";
        public const string HEADSHOTCOMBO = "HEADSHOTCOMBO";
        public const string INCFUSILLADESPEED = "INCFUSILLADESPEED";
        public const string INCPOWER = "INCPOWER";
        public const string INCHP = "INCHP";
        public const string LIMITMAG = "LIMITMAG";
        public const string MISSIONPLAYCOUNT = "MISSIONPLAYCOUNT";
        public const string MISSIONRATE = "MISSIONRATE";
        public const string MAXSCORE = "MAXSCORE";
        public const string MEDAL = "MEDAL";
        public const string NICKNAME = "NICKNAME";
        public const string IP = "IP";
        public const string OSTYPE = "OSTYPE";
        public const string PUSHID = "PUSHID";
        public const string RESULT = "RESULT";
        public const string RANKING = "RANKING"; // 랭킹
        public const string RANKTYPE = "RANKTYPE"; // 랭킹 타입 (1: TOP, 2: UP, 3: ME, 4: DOWN)
        public const string REMAINMIN = "REMAINMIN";
        public const string SCORE = "SCORE";
        public const string STAMINA = "STAMINA";
        public const string TOTALKILLCOUNT = "TOTALKILLCOUNT";
        public const string TOTAL_HEADSHOTCOUNT = "TOTAL_HEADSHOTCOUNT";
        public const string TOPCNT = "TOPCNT";
        public const string TROPHY1 = "TROPHY1";
        public const string TROPHY2 = "TROPHY2";
        public const string TROPHY3 = "TROPHY3";
        public const string TROPHY4 = "TROPHY4";
        public const string TROPHY5 = "TROPHY5";
        public const string TROPHY6 = "TROPHY6";
        public const string TROPHY7 = "TROPHY7";
        public const string TROPHY8 = "TROPHY8";
        public const string TROPHY9 = "TROPHY9";
        public const string TROPHY10 = "TROPHY10";
        public const string UPCNT = "UPCNT";
        public const string VALUE = "VALUE";
    }

    /// <summary>
    /// Members after Invalid take consecutive numbers, so Common_Successed is 1, Common_Unknown is
    /// 2 and Count is 10. Because values are implicit, inserting a member anywhere but just before
    /// Count renumbers every code after it.
    /// </summary>
    public enum eErrorCode
    {
        eErrorCode_Invalid = 0,
        eErrorCode_Common_Successed,
        eErrorCode_Common_Unknown,
        eErrorCode_Common_Invalid_RequestType,
        eErrorCode_Push_Insert_Successed,
        eErrorCode_Push_Update_Successed,
        eErrorCode_HWIGZ_Login_Successed_NewUser,
        eErrorCode_HWIGZ_Login_Successed_ExistingUser,
        eErrorCode_HWIGZ_Login_Replace_ASData,
        eErrorCode_HWIGZ_Ranking_Failed_InvalidParam,
        eErrorCode_Count,
    };

    /// <summary>
    /// Invalid is pinned to -1 so that Android starts at 0 and IOS is 1. Count is therefore 2, the
    /// number of real OS values, which lets it serve as an array size or loop bound over them.
    /// </summary>
    public enum eOSType
    {
        eOSType_Invaild = -1,
        eOSType_Android,
        eOSType_IOS,
        eOSType_Count,
    };

    /// <summary>
    /// The numbers line up with the RANKTYPE note: Top is 1, UP 2, ME 3 and DOWN 4. Zero is kept
    /// for invalid and Count is 5.
    /// </summary>
    public enum eRankType
    {

        eRankType_Invaild = 0,
        eRankType_Top,
        eRankType_UP,
        eRankType_ME,
        eRankType_DOWN,
        eRankType_Count,
    };


    /// <summary>
    /// Codes run from 1 for PushID_Register up to 17 for TimeRider_SelectUsers, so Count is 18.
    /// Adding a new request type just before Count keeps every existing number unchanged, while
    /// inserting one earlier shifts all later codes.
    /// </summary>
    public enum eRequestType
    {
        eRequestType_Invalid = 0,
        eRequestType_PushID_Register,
        eRequestType_PushID_UnRegister,
        eRequestType_HalloweenIGunZombie_Login,
        eRequestType_HalloweenIGunZombie_Logout,
        eRequestType_HalloweenIGunZombie_UpdateCharItem,
        eRequestType_HalloweenIGunZombie_UpdateChar,
        eRequestType_HalloweenIGunZombie_UpdateItem,
        eRequestType_HalloweenIGunZombie_SelectCharItem,
        eRequestType_HalloweenIGunZombie_SelectChar,
        eRequestType_HalloweenIGunZombie_SelectItem,
        eRequestType_HalloweenIGunZombie_UpdateHellGateScore,
        eRequestType_HalloweenIGunZombie_SelectHellGateScoreRanking,
        eRequestType_HalloweenIGunZombie_SelectWeeklyHellGateScoreRanking,
		/// <summary>
		/// Entries are grouped by prefix. The BankGuard pair takes 14 and 15 and the TimeRider pair
		/// 16 and 17, each as an update followed by a select.
		/// </summary>
		eRequestType_BankGuard_UpdateUser,
        eRequestType_BankGuard_SelectUsers,
		eRequestType_TimeRider_UpdateUser,
        eRequestType_TimeRider_SelectUsers,
        eRequestType_Count,
    };
}
