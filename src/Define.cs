using UnityEngine;

/// <summary>
/// MAX_ACHIEVEMENT is the member count and must stay last.
/// </summary>
public enum ACHIEVEMENT_TYPE
{
    BOSS = 0,                    //보스
    ITEMKILL,                   //아이템 킬
    ITEM,                       //아이템
    SPECIAL,                    //특별
    PROFILL,                     //프로필
    TOTALKILL,                  //누적킬수
    TOTALHEADSHOT,              //누적 헤드샷
    TOTALHEADSHOTCOMBO,         //연속 헤드샷
    SRANK,                      //S랭킹
    GUNMASTER,                  //총사용 통계
    MAX_ACHIEVEMENT,
};

public enum ACHIEVEMENT_BOSS
{
    BOSS_BLIT = 0,               //1~5 블릿타임
    BOSS_GRENADE,
    BOSS_NONITEM,                //아이템없이 보스킬
    BOSS_HP10,                  //체력 10%에 보스킬
    BOSS_HP100,                 //체력100%에 보스킬

};
public enum ACHIEVEMENT_SPECIAL
{
    NON_ATTACK = 0,              //3,6,9미션 공격없이 클리어
    PROFILE,
    ENTER_HELLGATE,              //안식을 잃은땅
    FACEBOOK,
    DAILYMISSON,
};
public enum ACHIEVEMENT_PROFILE
{
    MONEY10000 = 0,              //100000GP 소유
    ALLGUN,                      //전무기 소유
    MASTERACT1,                  //Act2 Clear
    MASTERACT2,                  ////Act3 Clear
    MASTERACT3,                    //Act4 Clear
    MASTERACT4,                  //////Act5 Clear
    MASTERACT5,                      //엑트 클리어
};

public enum ACHIEVEMENT_STATE
{
    /// <summary>
    /// CLEAR is 0, so a zero-initialized state reads as CLEAR, not NON_CLEAR.
    /// </summary>
    CLEAR = 0,                   //클리아
    NON_CLEAR,                   //미클리어
    COMPLETE,                    //보상수령
};

public struct FacebookMessage
{
    public int Type;
    public string Address;
    public string Count;
}

/// <summary>
/// One string per language. The field order here does not follow TNoticeCount.
/// </summary>
public struct LLanguage 
{
    public string EN;
    public string KO;
    public string JA;
    public string CH;
    public string DE;
    public string FR;
    public string PT;
    public string RU;
    public string ES;
};

/// <summary>
/// -1 means none. One to Three map to 0 to 2, and Max is the count.
/// </summary>
public enum BERSERK_ZOMBIE_MODE
{
    BerserkZombieNon = -1,
    BerserkZombieOne = 0, 
    BerserkZombieTwo,
    BerserkZombieThree,
    BerserkZombieMax,
};
/// <summary>
/// Same layout as BERSERK_ZOMBIE_MODE: -1 is none and Max is the count.
/// </summary>
public enum BERSERK_MODE
{
    BerserkNon = -1,
    BerserkOne = 0,
    BerserkTwo,
    BerserkThree,
    BerserkMax,
};

/// <summary>
/// MAX_CATEGORY is the count and must stay last.
/// </summary>
public enum CATEGORY
{
    IPHONE_IOS,
    ANDROID_GOOGLE,
    ANDROID_TSTORE,
    ANDROID_AMAZON,
    MAX_CATEGORY,
};

/// <summary>
/// N is 0, so the default value means no language. Ordinals follow declaration order, not the
/// alphabet: CH comes after CY and HI before HE. Inserting a member shifts every later value. CH
/// here is Chamorro; Chinese is ZH. ID and IN, HE and IW, and JI and YI are separate members for
/// the same languages.
/// </summary>
public enum LanguageCode
{
    #region 언어
    /// <summary>
    /// 없음
    /// </summary>
    N,
    /// <summary>
    /// Afar(아파르어)
    /// </summary>
    AA,
    /// <summary>
    /// Abkhazian(압하스어)
    /// </summary>
    AB,
    /// <summary>
    /// Afrikaans(아프리칸스어)
    /// </summary>
    AF,
    /// <summary>
    /// Amharic(암하릭어)
    /// </summary>
    AM,
    /// <summary>
    /// Arabic(아랍어)
    /// </summary>
    AR,
    /// <summary>
    /// Assamese(아삼어)
    /// </summary>
    AS,
    /// <summary>
    /// Aymara(아이마라어)
    /// </summary>
    AY,
    /// <summary>
    /// Azerbaijani(아제르바이잔어)
    /// </summary>
    AZ,
    /// <summary>
    /// Bashkir(바시키르어)
    /// </summary>
    BA,
    /// <summary>
    /// Byelorussian(벨로루시어)
    /// </summary>
    BE,
    /// <summary>
    /// Bulgarian(블가리아어)
    /// </summary>
    BG,
    /// <summary>
    /// Bihari(비하리어)
    /// </summary>
    BH,
    /// <summary>
    /// Bislama(비슬라마어)
    /// </summary>
    BI,
    /// <summary>
    /// Bengali;Bangla(방글라어)
    /// </summary>
    BN,
    /// <summary>
    /// Tibetan(티벳어)
    /// </summary>
    BO,
    /// <summary>
    /// Breton(브뢰타뉴어)
    /// </summary>
    BR,
    /// <summary>
    /// Catalan(카탈로니아어)
    /// </summary>
    CA,
    /// <summary>
    /// Corsican(코르시카섬어)
    /// </summary>
    CO,
    /// <summary>
    /// Czech(체코어)
    /// </summary>
    CS,
    /// <summary>
    /// Welsh(웨일스어)
    /// </summary>
    CY,
    /// <summary>
    /// Chamorro(차머로어)
    /// </summary>
    CH,
    /// <summary>
    /// Danish(덴마크어)
    /// </summary>
    DA,
    /// <summary>
    /// German(독일어)
    /// </summary>
    DE,
    /// <summary>
    /// Bhutani(부탄어)
    /// </summary>
    DZ,
    /// <summary>
    /// Greek(그리스어)
    /// </summary>
    EL,
    /// <summary>
    /// English(영어)
    /// </summary>
    EN,
    /// <summary>
    /// Esperanto(에스페란토어) 
    /// </summary>
    EO,
    /// <summary>
    /// Spanish(스페인어)
    /// </summary>
    ES,
    /// <summary>
    /// Estonian(에스토니아어)
    /// </summary>
    ET,
    /// <summary>
    /// Basque(바스크어)
    /// </summary>
    EU,
    /// <summary>
    /// Persian(페르시아어)
    /// </summary>
    FA,
    /// <summary>
    /// Finnish(핀란드어)
    /// </summary>
    FI,
    /// <summary>
    /// Fiji(피지 군도어)
    /// </summary>
    FJ,
    /// <summary>
    /// Faroese(페로어)
    /// </summary>
    FO,
    /// <summary>
    /// French(프랑스어)
    /// </summary>
    FR,
    /// <summary>
    /// Frisian(프리슬란드어)
    /// </summary>
    FY,
    /// <summary>
    /// Irish(아일랜드어)
    /// </summary>
    GA,
    /// <summary>
    /// Gaelic;Scots Gaelic(스코틀랜드-게일어)
    /// </summary>
    GD,
    /// <summary>
    /// Galician(갈리시아어)
    /// </summary>
    GL,
    /// <summary>
    /// Guarani(과라니어)
    /// </summary>
    GN,
    /// <summary>
    /// Gujarati(구자라트어)
    /// </summary>
    GU,
    /// <summary>
    /// Hausa(하우사어)
    /// </summary>
    HA,
    /// <summary>
    /// Hindi(인도어)
    /// </summary>
    HI,
    /// <summary>
    /// Hebrew(히브리어)
    /// </summary>
    HE,
    /// <summary>
    /// Croatian(크로아티아어)
    /// </summary>
    HR,
    /// <summary>
    /// Hungarian(헝가리어)
    /// </summary>
    HU,
    /// <summary>
    /// Armenian(아르메니아어)
    /// </summary>
    HY,
    /// <summary> 
    /// Interlingua(국제 공용어)
    /// </summary>
    IA,
    /// <summary>
    /// Indonesian(인도네시아어)
    /// </summary>
    ID,
    /// <summary>
    /// Interlingue(인터링 구어)
    /// </summary>
    IE,
    /// <summary>
    /// Inupiak(에스키몰어)
    /// </summary>
    IK,
    /// <summary>
    /// Indonesian(인도네시아어)
    /// </summary>
    IN,
    /// <summary>
    /// Icelandic(아이슬란드어)
    /// </summary>
    IS,
    /// <summary>
    /// Italian(이탈리아어)
    /// </summary>
    IT,
    /// <summary>
    /// Inuktitut(에스키모어)
    /// </summary>
    IU,
    /// <summary>
    /// Hebrew(히브리어)
    /// </summary>
    IW,
    /// <summary>
    /// Japanese(일본어)
    /// </summary>
    JA,
    /// <summary>
    /// Yiddish(이디시어)
    /// </summary>
    JI,
    /// <summary>
    /// Javanese(자바어)
    /// </summary>
    JW,
    /// <summary>
    /// Georgian(그루지아어)
    /// </summary>
    KA,
    /// <summary>
    /// Kazakh(카자흐스탄어)
    /// </summary>
    KK,
    /// <summary>
    /// Greenlandic(그린랜드의 감몰어)
    /// </summary>
    KL,
    /// <summary>
    /// Cambodian(캄보디아어)
    /// </summary>
    KM,
    /// <summary>
    /// Kannada(칸나다어)
    /// </summary>
    KN,
    /// <summary>
    /// Korean(한국어)
    /// </summary>
    KO,
    /// <summary>
    /// Kashmiri(카쉬미르어)
    /// </summary>
    KS,
    /// <summary>
    /// Kurdish(쿠르드어)
    /// </summary>
    KU,
    /// <summary>
    /// Kirghiz(키르기스어)
    /// </summary>
    KY,
    /// <summary>
    /// Latin(라틴어)
    /// </summary>
    LA,
    /// <summary>
    /// Lingala(링갈라어)
    /// </summary>
    LN,
    /// <summary>
    /// Laothian(라오스어)
    /// </summary>
    LO,
    /// <summary>
    /// Lithuanian(리투아니아어)
    /// </summary>
    LT,
    /// <summary>
    /// Latvian(라트비아어)
    /// </summary>
    LV,
    /// <summary>
    /// Malagasy(마다가스카르어)
    /// </summary>
    MG,
    /// <summary>
    /// Maori(마오리어)
    /// </summary>
    MI,
    /// <summary>
    /// Macedonian(마케도니아어)
    /// </summary>
    MK,
    /// <summary>
    /// Malayalam(말라얌어)
    /// </summary>
    ML,
    /// <summary>
    /// Mongolian(몽고어)
    /// </summary>
    MN,
    /// <summary>
    /// Moldavian(몰디비아어)
    /// </summary>
    MO,
    /// <summary>
    /// Marathi(마라티어)
    /// </summary>
    MR,
    /// <summary>
    /// Malay(말레이어)
    /// </summary>
    MS,
    /// <summary>
    /// Maltese(몰타어)
    /// </summary>
    MT,
    /// <summary>
    /// Burmese(미얀마어)
    /// </summary>
    MY,
    /// <summary>
    /// Nauru(나우루어)
    /// </summary>
    NA,
    /// <summary>
    /// Nepali(네팔어)
    /// </summary>
    NE,
    /// <summary>
    /// Dutch(네덜란드어)
    /// </summary>
    NL,
    /// <summary>
    /// Norwegian(노르웨이어)
    /// </summary>
    NO,
    /// <summary>
    /// Occitan(오시탄어)
    /// </summary>
    OC,
    /// <summary>
    /// (Afan)Oromo(오로모어?)
    /// </summary>
    OM,
    /// <summary>
    /// Oriya(오리야어)
    /// </summary>
    OR,
    /// <summary>
    /// Punjabi(펀잡어)
    /// </summary>
    PA,
    /// <summary>
    /// Polish(폴란드어)
    /// </summary>
    PL,
    /// <summary>
    /// Pashto;Pushto(파슈토어)
    /// </summary>
    PS,
    /// <summary>
    /// Portuguese(포루투칼어)
    /// </summary>
    PT,
    /// <summary>
    /// Quechua(퀘추아어)
    /// </summary>
    QU,
    /// <summary>
    /// Rhaeto-Romance(레토로만스)
    /// </summary>
    RM,
    /// <summary>
    /// Kirundi(키룬디어)
    /// </summary>
    RN,
    /// <summary>
    /// Romanian(루마니아어)
    /// </summary>
    RO,
    /// <summary>
    /// Russian(러시아어)
    /// </summary>
    RU,
    /// <summary>
    /// Kinyarwanda(키냐르완다어)
    /// </summary>
    RW,
    /// <summary>
    /// Sanskrit(산스크리트어)
    /// </summary>
    SA,
    /// <summary>
    /// Sindhi(신디어)
    /// </summary>
    SD,
    /// <summary>
    /// Sangho(상고어)
    /// </summary>
    SG,
    /// <summary>
    /// Serbo-Croatian(세르보-크로아트어)
    /// </summary>
    SH,
    /// <summary>
    /// Singhalese(싱할리스어)
    /// </summary>
    SI,
    /// <summary>
    /// Slovak(슬로바키아어)
    /// </summary>
    SK,
    /// <summary>
    /// Slovenian(슬로베니아어)
    /// </summary>
    SL,
    /// <summary>
    /// Samoan(사모아어)
    /// </summary>
    SM,
    /// <summary>
    /// Shona(쇼나어)
    /// </summary>
    SN,
    /// <summary>
    /// Somali(소말리아어)
    /// </summary>
    SO,
    /// <summary>
    /// Albanian(알바니아어)
    /// </summary>
    SQ,
    /// <summary>
    /// Serbian(세르비아어)
    /// </summary>
    SR,
    /// <summary>
    /// Siswati(시스와티어)
    /// </summary>
    SS,
    /// <summary>
    /// Sesotho(세소토어)
    /// </summary>
    ST,
    /// <summary>
    /// Sundanese(수단어)
    /// </summary>
    SU,
    /// <summary>
    /// Swedish(스웨덴어)
    /// </summary>
    SV,
    /// <summary>
    /// Swahili(스와힐리어)
    /// </summary>
    SW,
    /// <summary>
    /// Tamil(타밀어)
    /// </summary>
    TA,
    /// <summary>
    /// Telugu(텔루구어)
    /// </summary>
    TE,
    /// <summary>
    /// Tajik(타지키스탄어)
    /// </summary>
    TG,
    /// <summary>
    /// Thai(태국어)
    /// </summary>
    TH,
    /// <summary>
    /// Tigrinya(티그리냐어)
    /// </summary>
    TI,
    /// <summary>
    /// Turkmen(투르크멘어)
    /// </summary>
    TK,
    /// <summary>
    /// Tagalog(타갈로그어)
    /// </summary>
    TL,
    /// <summary>
    /// Setswana(트란스바알어)
    /// </summary>
    TN,
    /// <summary>
    /// Tonga(통가어)
    /// </summary>
    TO,
    /// <summary>
    /// Turkish(터키어)
    /// </summary>
    TR,
    /// <summary>
    /// Tsonga(손가어)
    /// </summary>
    TS,
    /// <summary>
    /// Tatar(타타르어)
    /// </summary>
    TT,
    /// <summary>
    /// Twi(트위어)
    /// </summary>
    TW,
    /// <summary>
    /// Uighur(위그루어)
    /// </summary>
    UG,
    /// <summary>
    /// Ukrainian(우크라이나어)
    /// </summary>
    UK,
    /// <summary>
    /// Urdu(우르두어)
    /// </summary>
    UR,
    /// <summary>
    /// Uzbek(우즈벡어)
    /// </summary>
    UZ,
    /// <summary>
    /// Vietnamese(베트남어)
    /// </summary>
    VI,
    /// <summary>
    /// Volapuk(볼라피크어)
    /// </summary>
    VO,
    /// <summary>
    /// Wolof(월로프어)
    /// </summary>
    WO,
    /// <summary>
    /// Xhosa(코사어)
    /// </summary>
    XH,
    /// <summary>
    /// Yiddish(이디시어)
    /// </summary>
    YI,
    /// <summary>
    /// Yoruba(요루바어)
    /// </summary>
    YO,
    /// <summary>
    /// Zhuang(장어)
    /// </summary>
    ZA,
    /// <summary>
    /// Chinese(중국어)
    /// </summary>
    ZH,
    /// <summary>
    /// Zulu(줄루어)
    /// </summary>
    ZU
    #endregion
};

public enum GAMEMODE
{
    GAME_MISSION = 0,
    GAME_HELLGATE,
};

/// <summary>
/// GRADE_NON is -1 and D to S are 0 to 4, so a higher value is a higher grade.
/// </summary>
public enum GRADE
{
    GRADE_NON = -1,
    GRADE_D =0,
    GRADE_C,
    GRADE_B,
    GRADE_A,
    GRADE_S,
};

public enum HELLGATEMODE
{
    NORMAL = 0,
    NIGHTMARE,
    HELL,
    INFERNO,
};

public enum OBJECTIVIE_TYPE
{
    BOSSSTAGE = 0,
    ALL_S,
};

public enum PLATFORM
{
    ANDROID=0,
    IPHONE,
    WINDOW,
};

/// <summary>
/// Ordinals follow declaration order. Inserting a member shifts every later one, and POPUP_NULL
/// stays last.
/// </summary>
public enum POPUP_CATEGORY
{
    GUNLEVELUP = 0,
    OPTION,
    MYINFO,
    GUNINFO,
    ACHIEVEMENT,
    WEAPONSELECT,
    WEAPONCOLOR,
    MEDAL,
    LEVELUP,
    RATE,
    DAILYQUEST,
    DAILYQUESTRESULT,
    DAILYBUFF,
    BULLETTIME,
    GP,
    GRENADE,
    SHOTGUN,
    STAMINA,
    GAMEPAUSE,
    SUPPLY,
    GAMETIP,
    UPDATENEWS,
    APP_AD,
    ZOOZOOBUBBLE_EVENT,
    INGAME_END,
    INGAME_FAIL,
    INGAME_VIEWMISSION,
    INGAME_SENSITIVITY,
    INGAME_TUTORIAL,
    INGAME_ALERT,
    HELLGATEREWARD,
    HELLGATETROPHY,
    HELLGATEUPGRADE,
    ACHIEVEMENT_REWARD,
    MESSAGE ,
    HELLGATE,
    RANK_SURVIVAL,
    GUN_CHECKLIST,
    POPUP_STAGECLEARGUIDE,
    GUN_UNLOCK,
    ADDACHIEVEMENT,
    TEST,
    POPUP_SHOTGUNBUY,
    POPUP_ACTSELECT,
    POPUP_PROFILE_MEDAL,
    POPUP_MYINFO,
    POPUP_MEDALLIST,
    POPUP_INDICATE_STAMINA,
    POPUP_INDICATE_STARTBONUS,
    POPUP_MEDALSUPPLY,
    POPUP_BATZOMBIEGUIDE,
    POPUP_BOSSGUIDE,
    POPUP_BUMBZOMBIEGUIDE,
    POPUP_DOGZOMBIEGUIDE,
    POPUP_SPEEDCHANGEZOMBIEGUIDE,
    POPUP_SHIELDZOMBIEGUIDE,
    POPUP_THROWZOMBIEGUIDE,
    POPUP_JUMPZOMBIEGUIDE,
    POPUP_SIDEMOVEZOMBIEGUIDE,
    POPUP_ONEJUMPZOMBIEGUIDE,
    POPUP_NULL,
};

public enum SelectState
{
    SelectMenu,
    SelectGun,
};

public enum eSUPPLY
{
    // 서버 데이터 굿으면 여기 바꾸지 마시오.
    SUPPLY_RANK_FIRST = 1,
    SUPPLY_GUNLEVEL_FIRST = 2,
};
#region 튜토리얼

/// <summary>
/// TUTORIAL_NON is 0, so the default is no tutorial step. TUTORIAL_MAX is the count.
/// </summary>
public enum TUTORIAL
{
    TUTORIAL_NON = 0,
    TUTORIAL_START,
    TUTORIAL_MOVELEFT,
    TUTORIAL_SHOT,
    TUTORIAL_RELOAD,
    TUTORIAL_BLITTIME,
    TUTORIAL_GRANADE,
    TUTORIAL_END,
    TUTORIAL_REACTION_OK,
    TUTORIAL_REACTION_NO,
    TUTORIAL_MAX,
};
#endregion 튜토리얼

#region 게임
#region 존비관련
/// <summary>
/// Zombie
/// </summary> 
public enum ZOMBIEGROUP
{
    ZOMBIE_BASE = 0,
    ZOMBIE_DEFENSE1,
    ZOMBIE_DEFENSE2,
    ZOMBIE_THROW,
    ZOMBIE_BAT,
    ZOMBIE_BOSS,
    ZOMBIE_SMALL,
    ZOMBIE_BIG,
    ZOMBIE_BUBBLE,
    MAX_ZOMBIEGROUP,
};

/// <summary>
/// Values start at 1, so a zeroed ZombieData.zMove holds no named move.
/// </summary>
public enum ZOMBIE_MOVE
{
    MOVE_BASE = 1,
    MOVE_LEFTSIDE, //2
    MOVE_RIGHTSIDE, //3
    MOVE_JUMP, //4
    MOVE_ONEJUMP, //5
    MOVE_WARP, //6
    MOVE_FLY, //7
    MOVE_DOWN, //8
    MOVE_CHANGESPEED, //9
    MOVE_CHANGESPEEDSIDE, //10
    MOVE_BOSS1, //11 
    MOVE_ZOOZOOBUBBLESIDE, //12
    MOVE_ZOOZOOBUBBLEWAIT, //13
};
public enum DAMAGE_DIR
{
    DIR_FRONT = 0,
    DIR_LEFT,
    DIR_RIGHT,
    DIR_UP,
    DIR_DOWN,
    DIR_BAT,
    DIR_DOG,
    /// <summary>
    /// MAX_DIR is the count of directions and must stay last.
    /// </summary>
    MAX_DIR,
};
/// <summary>
/// Zombie Group
/// </summary>
public struct ZombieData
{
    public int iOrgan;
    public int iGroup;
    public int iId;
    public float fTime;
    public float fPosX;
    public float fSpeed;
    public ZOMBIE_MOVE zMove;
    public float fPosZ;
    public float fAttackTime;
    public float fFlyHeight;
}
/// <summary>
/// Zombie Info Data
/// </summary>
public struct ZombieInfoData
{
    public int iGroup;
    public int iId;
    public ZOMBIE_MOVE zMoveType;
    public int iEnergy;
    public int iAttackDamage;
    public float fAttackTime;
    public float fMoveSpeed;
    public float fEndZombieLine;
}
#endregion 존비 관련

#region Item관련
/// <summary>
/// MAX_ITEM is the count (12) and must stay last.
/// </summary>
public enum ITEM
{
    ITEM_IRON_BULLET = 0,    // 철갑탄
    ITEM_INFINITYCARTRIDGE,  // 무한 
    ITEM_RELOADFREE,        // 재장전무한
    ITEM_RATEOFFIRE,         //발사속도증가
    ITEM_GUNDAMAGEUP,        //모든무기 Damage 증가
    ITEM_HEALTHUP,          // Health 증가 
    ITEM_BULLETTIME,          // 블릿타임 증가             
    ITEM_GRENADE,            // 수류판
    ITEM_GP,                  // Gp + 갯수
    ITEM_GP_PLUS,          //Gp퍼센트 증가
    ITEM_GUN,             //총레벨업(수집시)
    ITEM_STAMINA,            //아이템보유시 5회 시작

    MAX_ITEM,
};
/// <summary>
/// Values are explicit 0 to 5. MAX_ITEM is 6 and is scoped to this enum, separate from
/// ITEM.MAX_ITEM.
/// </summary>
public enum BOSS_ITEM
{
    BOSS_ITEM_GRENADE = 0,
    BOSS_ITEM_BULLETTIME = 1,
    BOSS_ITEM_HP = 2,
    BOSS_ITEM_GP = 3,
    BOSS_ITEM_SHELL = 4,
    BOSS_ITEM_GUNUP = 5,

    MAX_ITEM = 6,
    
};
public struct ItemData
{
    public int iId;
    public float fTime;
    public float fPosX;
    public float fPosZ;
}
#endregion

#region Weapon
/// <summary>
/// FireMode
/// </summary>
public enum FireRateMode
{
    ONE_SHOT = 0,    // 한발씩 
    THREE_SHOT,      // 3점사
    AUTO_SHOT,       // 자동
};
#endregion
#region DailyQuest
/// <summary>
/// Values are counts, not sequential indices, so they are not usable as array positions.
/// </summary>
public enum DAILYKILLCHECK
{
    KILL_BULLET = 300,   //Max 300
    KILL_GRENADE = 600,   
    KILL_GP = 1000   
  };

/// <summary>
/// Values are day counts, not sequential indices.
/// </summary>
public enum DAILYDAYCHECK
{
    DAY_GP = 10,        //10일 이상은 100
    DAY_ITEM = 20,      //20일 이상은 200
    DAY_GUN = 30,       //30일 이상은 300
};
#endregion DailyQuest


public struct GameData
{
    public int iSet;
    public int iStage;
    public int iCountZombieKill;
    public int iCountZombieHeadShot;
    public int iCountHeadShotCombo;
    public float m_fAccuracy;
    public float m_fDamageTaken;
    public int iScore;
    public int GunLevelUpItem;
    public GPDISSEMINATION eGpDisseminationMode;
    public bool bBlitTimeKill;
    public bool bGrenadeKill;
};

public struct Level
{
    public int iId;
    public string strLevel;
    public int iScore;
    public float fPlusExp;
    public float fPlusHealth;
};

public struct GunLevelTable
{
    public int iId;            // 총설정 번호
    public int iLevel;         // LEVEL(0~100)
    public int iUpGun;        // 총 레벨업에 필요한 아이템개수
    public int iUpGp;        // 총 레벨업에 필요한 Gp
    public float fUpAttack;     //모든 총공격력 상승치
    public float fUpReload;     //모든 총리로딩시 탄창증가치
    public float fUpMagazine;    //모든 총 탄창증가
    public float fQuantity;     //수량비용 1일때 지불비용
};

public struct BerserkLevelTable
{
    public int iId;            // 총설정 번호
    public float fPlusDamage;   // 플레이어 데미지 증가량
    public float fPlusGpRate;   // 아이템 Gp 획득량
};

/// <summary>
/// Non is -1, so DISSEMINATION_1 is 0. A zero value therefore means DISSEMINATION_1, not Non.
/// </summary>
public enum GPDISSEMINATION
{
    DISSEMINATION_Non = -1,
    DISSEMINATION_1,
    DISSEMINATION_2,
    DISSEMINATION_3,
    DISSEMINATION_4,
    DISSEMINATION_5,
};

public struct GameItemTable
{
    public int iId;         // 개수 증가 아이템(0~100)
    public string strName;  //이름
    public int iVolume;     // 변가될 볼륨
    public int iBuyGp;
    public int iVolumeSlotMax;   //볼륨 스트롱 일 때 볼륨적용비율
    public int iBuyGpVolumeSlotMax;  
    public int iVolumeSlotMin;   //볼륨 제일 적을때 볼륨적용비율 
    public int iBuyGpVolumeSlotMin;   
};

public enum GunColor
{
    NONE,
    WHITE,
    RED,
    YELLOW,    
};

/// <summary>
/// MAX_LANGUAGE is 9, matching the nine TNotice fields. The orders differ (KOREAN is first here, EN
/// first in TNotice), so map by name, not by position.
/// </summary>
public enum TNoticeCount
{
    KOREAN = 0,
    ENGLISH,
    JAPANESE,
    CHINA,
    GERMANY,
    FRENCH,
    PORTUGAL,
    RUSSIA,
    ESPAINOL,
    MAX_LANGUAGE,
};
#endregion

public enum GoogleTrackType
{
    GALevel,
    GAEvent,
    GAPurchaseItem,
    GATiming
};

public struct TNotice //Project Data
{
    public string EN;
    public string KR;
    public string JA;
    public string CH;
    public string DE;
    public string FR;
    public string PT;
    public string RU;
    public string ES;
};

/// <summary>
/// Thirteen entries, 0 to 12.
/// </summary>
public enum DAILYCLEARCHECK
{
    GUN_1 = 0,
    GUN_2,
    GUN_3,
    GUN_4,
    GUN_5,
    GUN_6,
    GUN_7,
    STAGE_5,
    STAGE_10,
    STAGE_20,
    STAGE_25,
    STAGE_30,
    CLICK_FACEBOOK,
};

/// <summary>
/// Pages start at 1. MAX_PAGE is 7, so the valid pages are 1 to 6.
/// </summary>
public enum GUNPAGE
{
    PAGE_1 = 1,
    PAGE_2,
    PAGE_3,
    PAGE_4,
    PAGE_5,
    PAGE_6,
    MAX_PAGE,
};

// 서버 넘겨줌. 1번 부터
public enum FEEDMESSAGE
{
    FEED_MISSION = 0,
    FEED_MEDAL,
    FEED_HELL,
    FEED_HELLGATE,
    FEED_TROPHY,
    FEED_GRADE,
    FEED_GUNLEVEL,
    FEED_SUPPLY,
    FEED_LIKE,
    /// <summary>
    /// MAX_FEED is the count (9) and must stay last.
    /// </summary>
    MAX_FEED,
};

public struct ADData
{
    public int iADCount;
    public bool bState;
    public bool bSound;
    public string strLink;
};
