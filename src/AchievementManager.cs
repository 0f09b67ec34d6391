/*
 * Loads achievement definitions and objective definitions from XML text assets into in-memory
 * lists, keeps each achievement's cleared state as a PlayerPrefs flag, and turns game-side reports
 * into cleared flags, rewards and popups. Awake must load the definitions before CreateAchievement
 * runs, because CreateAchievement reads the loaded group lists by position. Each counted
 * achievement type keeps a cursor on its current tier. Each Report method tests the incoming count
 * against a definition, marks it cleared and passes it to AddPopUp, which grants the rewards and
 * queues the popup. Objective data is read separately and queried per set for the lowest
 * unfinished group.
 */
using UnityEngine;
using System.Collections;

    public class AchievementManager : MonoBehaviour {
        public const int MAX_GROUP = 4;

        private static AchievementManager s_Instance = null;

        /// <summary>
        /// Looks for an existing manager in the scene first. It creates one only if none exists and
        /// none has been auto-created before; once AchievemetCreate is true, a lookup that finds
        /// nothing returns null instead of creating a second object.
        /// </summary>
        public static AchievementManager instance {
        	get {
        		if(null == s_Instance) 
                    s_Instance = FindObjectOfType(typeof(AchievementManager)) as AchievementManager;
        		
        		if(false == AchievemetCreate && null == s_Instance) {
        			
        			var mAchievementManager = new GameObject ("AchievementManager");
        			s_Instance = mAchievementManager.AddComponent(typeof(AchievementManager)) as AchievementManager;
        			Debug.Log ("Could not locate an AchievementManager object. \n AchievementManager was Generated Automaticly.");
        			AchievemetCreate = true;
        		}
        		return s_Instance;
        	}
        }

        private System.Collections.ArrayList m_arrObjective = new System.Collections.ArrayList();//모든 ObjectiveData 들을 가진 리스트
        /// <summary>
        /// The ten lists are indexed by group number. A definition's m_iGroup from the XML picks
        /// its list, so groups must be 0 to 9, and ACHIEVEMENT_TYPE values are cast to the same
        /// indices when the lists are read.
        /// </summary>
        private System.Collections.ArrayList[] m_arrAchievement = new System.Collections.ArrayList[10];	//모든 Achievement 데이터를 가진 리스트
        /// <summary>
        /// Fixed item achievements, taken by position from the ITEM group in CreateAchievement.
        /// </summary>
        private ACHIEVEMENTINFO m_aItemKillBlitTime;
        private ACHIEVEMENTINFO m_aItemKillGrenade;

        /// <summary>
        /// Current tier for each counted type: the first uncleared entry of that type's group, or
        /// the last entry once all are cleared. SetCountAchievement writes these and GetInfo reads
        /// them.
        /// </summary>
        private ACHIEVEMENTINFO m_aCurTotalKill;
        private ACHIEVEMENTINFO m_aCurTotalHeadShot; 
        private ACHIEVEMENTINFO m_aCurHeadShotCombo;
        private ACHIEVEMENTINFO m_aCurRank;
        private ACHIEVEMENTINFO m_aCurGunMaster; 
        /// <summary>
        /// Static, so it stays set after the first auto-creation even when the manager object is
        /// later gone.
        /// </summary>
        private static bool AchievemetCreate;
        
        /// <summary>
        /// DontDestroyOnLoad keeps this manager across scene loads. The achievement lists must be
        /// filled before CreateAchievement reads them by index.
        /// </summary>
        void Awake(){
            DontDestroyOnLoad(gameObject);
            LoadAchievementInfoData();
            CreateAchievement();
            ReadObjectiveData();
        }

        /// <summary>
        /// Parses every AchievementInfoData element into an ACHIEVEMENTINFO, and tags absent from
        /// an element keep the constructor defaults. Element order within a group is kept, and that
        /// order sets the tier order SetCountAchievement walks and the positions that ReportBoss,
        /// ReportProfile and CreateAchievement index into.
        /// </summary>
        void LoadAchievementInfoData(){
            TextAsset mXmlPoints = (TextAsset)Resources.Load("Scripts/AchievementInfoData");

            string strXmlStr = mXmlPoints.text;
            TinyXmlReader xmlReader = new TinyXmlReader(strXmlStr);

            // All ten lists are created before parsing, so any group index from 0 to 9 can be
            // appended to.
            for(int i = 0; i < 10; i++)
            {
                m_arrAchievement[i] = new System.Collections.ArrayList();
            }

            while (xmlReader.Read()) {
                if(xmlReader.tagName == "AchievementInfoData" && xmlReader.isOpeningTag){
                    ACHIEVEMENTINFO mInfo = new ACHIEVEMENTINFO();

                    // Reading with the element name steps through child tags until the closing
                    // AchievementInfoData tag, so each field check below sees one child of the
                    // current element.
                    while(xmlReader.Read("AchievementInfoData")){
                        if(xmlReader.tagName == "group" && xmlReader.isOpeningTag){
                            mInfo.m_iGroup = System.Convert.ToInt32(xmlReader.content);
                        }
                        if(xmlReader.tagName == "id" && xmlReader.isOpeningTag){
                            mInfo.m_iId = System.Convert.ToInt32(xmlReader.content);
                        }
                        if(xmlReader.tagName == "strid" && xmlReader.isOpeningTag){
                            mInfo.m_strId = System.Convert.ToString(xmlReader.content);
                        }
                        if(xmlReader.tagName == "category" && xmlReader.isOpeningTag){
                            mInfo.m_strName = System.Convert.ToString(xmlReader.content);
                        }
                        if(xmlReader.tagName == "Tier1" && xmlReader.isOpeningTag){
                            mInfo.m_strCondition = System.Convert.ToString(xmlReader.content);
                        }
                        if(xmlReader.tagName == "Tier2" && xmlReader.isOpeningTag){
                            mInfo.m_strCondition1 = System.Convert.ToString(xmlReader.content);
                        }
                        if(xmlReader.tagName == "bullet" && xmlReader.isOpeningTag){
                            mInfo.m_iBullet = System.Convert.ToInt32(xmlReader.content);
                        }
                        if(xmlReader.tagName == "granade" && xmlReader.isOpeningTag){
                            mInfo.m_iGranade = System.Convert.ToInt32(xmlReader.content);
                        }
                        if(xmlReader.tagName == "stamina" && xmlReader.isOpeningTag){
                            mInfo.m_iStamina = System.Convert.ToInt32(xmlReader.content);
                        }
                        if(xmlReader.tagName == "Value" && xmlReader.isOpeningTag){
                            mInfo.m_iValue = System.Convert.ToInt32(xmlReader.content);
                        }
                    }
                    if(m_arrAchievement[mInfo.m_iGroup].Contains(mInfo) == false)
                    {
                        m_arrAchievement[mInfo.m_iGroup].Add(mInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Relies on XML order: the first ITEM entry is the grenade-kill achievement and the second
        /// is the blit-time kill achievement, so the ITEM group needs at least two entries.
        /// </summary>
        private void CreateAchievement(){
            ArrayList arrAchievement = m_arrAchievement[(int)ACHIEVEMENT_TYPE.ITEM ];

            m_aItemKillGrenade = (ACHIEVEMENTINFO)arrAchievement[0];
            m_aItemKillBlitTime = (ACHIEVEMENTINFO)arrAchievement[1];

            SetCountAchievement(ACHIEVEMENT_TYPE.TOTALKILL);
            SetCountAchievement(ACHIEVEMENT_TYPE.TOTALHEADSHOT);
            SetCountAchievement(ACHIEVEMENT_TYPE.TOTALHEADSHOTCOMBO);
            SetCountAchievement(ACHIEVEMENT_TYPE.SRANK);
            SetCountAchievement(ACHIEVEMENT_TYPE.GUNMASTER);
        }

        public ArrayList GetAchieveData(ACHIEVEMENT_TYPE eAchieve){
            return m_arrAchievement[(int)eAchieve];
        }

        /// <summary>
        /// Types with no case here fall back to the total-kill cursor.
        /// </summary>
        private ACHIEVEMENTINFO GetInfo(ACHIEVEMENT_TYPE eType){
            ACHIEVEMENTINFO aInfo = m_aCurTotalKill;

            switch(eType){
                case ACHIEVEMENT_TYPE.TOTALKILL:		
                    aInfo = m_aCurTotalKill;
                    break;
                case ACHIEVEMENT_TYPE.TOTALHEADSHOT:
                    aInfo = m_aCurTotalHeadShot;
                    break;
                case ACHIEVEMENT_TYPE.TOTALHEADSHOTCOMBO:
                    aInfo = m_aCurHeadShotCombo;
                    break;
                case ACHIEVEMENT_TYPE.SRANK:
                    aInfo = m_aCurRank;
                    break;
                case ACHIEVEMENT_TYPE.GUNMASTER:
                    aInfo = m_aCurGunMaster;
                    break;
            }
            return aInfo;
        }

        private void SetInfo(ACHIEVEMENTINFO aInfo, ACHIEVEMENT_TYPE eType){
            switch(eType){
                case ACHIEVEMENT_TYPE.TOTALKILL:		
                    m_aCurTotalKill = aInfo;
                    break;
                case ACHIEVEMENT_TYPE.TOTALHEADSHOT:
                    m_aCurTotalHeadShot = aInfo;
                    break;
                case ACHIEVEMENT_TYPE.TOTALHEADSHOTCOMBO:
                    m_aCurHeadShotCombo = aInfo;
                    break;
                case ACHIEVEMENT_TYPE.SRANK:
                    m_aCurRank = aInfo;
                    break;
                case ACHIEVEMENT_TYPE.GUNMASTER:
                    m_aCurGunMaster = aInfo;
                    break;
            }
        }

        /// <summary>
        /// Moves the cursor for a counted type to its first uncleared tier. For tiers with values
        /// 10, 50 and 100 where the first two are cleared, the cursor becomes the 100 entry. If all
        /// three are cleared it stays on the last one, so ReportUpCount sees a cleared entry and
        /// reports nothing. The group list must not be empty, since the fallback reads index Count
        /// - 1.
        /// </summary>
        public void SetCountAchievement(ACHIEVEMENT_TYPE eType){
            ArrayList arrInfo = m_arrAchievement[(int)eType];

            for(int i = 0; i < arrInfo.Count; i++){
                ACHIEVEMENTINFO aInfo = (ACHIEVEMENTINFO)arrInfo[i];

                if(aInfo.IsClear() == false) {
                    SetInfo(aInfo, eType);
                    return;
                }
            }
            SetInfo((ACHIEVEMENTINFO)arrInfo[arrInfo.Count - 1], eType);
        }

    /// <summary>
    /// Compares the running count against the current tier only. With the cursor on a tier of value
    /// 50, a count of 50 or more clears that tier, moves the cursor to the next tier and shows the
    /// popup for the cleared one. One call clears at most one tier, even if the count passes
    /// several.
    /// </summary>
    public void ReportUpCount(ACHIEVEMENT_TYPE eType, int ICount){
        ACHIEVEMENTINFO aInfo = GetInfo(eType);
        if(false == aInfo.IsClear() && aInfo.m_iValue <= ICount){
            // Both names refer to the same object, because ACHIEVEMENTINFO is a class; this name
            // keeps the cleared entry after the cursor moves.
            ACHIEVEMENTINFO achievementInfo = aInfo;

            aInfo.Clear();
            SetCountAchievement(eType);
            AddPopUp(achievementInfo);
        }
    }

        /// <summary>
        /// Fires once: after Clear the PlayerPrefs flag makes IsClear true, so later calls return
        /// null. Returns the cleared entry so the caller can react, and null otherwise.
        /// </summary>
        public ACHIEVEMENTINFO ReportBlitTimeKill(int iCount){
            if(false == m_aItemKillBlitTime.IsClear() && m_aItemKillBlitTime.m_iValue <= iCount){
                m_aItemKillBlitTime.Clear();
                AddPopUp (m_aItemKillBlitTime);
                return m_aItemKillBlitTime;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as the blit-time check, using the first ITEM entry and a threshold of
        /// m_iValue or more.
        /// </summary>
        public ACHIEVEMENTINFO ReportGrenadeKill(int iCount){
            if(false == m_aItemKillGrenade.IsClear() && m_aItemKillGrenade.m_iValue <= iCount){
                m_aItemKillGrenade.Clear();
                AddPopUp (m_aItemKillGrenade);
                return m_aItemKillGrenade;
            }
            return null;
        }

        /// <summary>
        /// Unlike ReportUpCount, this needs an exact match and scans the whole group. A count of 30
        /// clears only an uncleared entry whose value is exactly 30, and the first such entry wins.
        /// </summary>
        public ACHIEVEMENTINFO ReportSameCount(ACHIEVEMENT_TYPE eType, int ICount){
            ArrayList arrInfo = m_arrAchievement[(int)eType];
            for(int i = 0; i < arrInfo.Count; i++){
                ACHIEVEMENTINFO aInfo = (ACHIEVEMENTINFO)arrInfo[i];
                if(false == aInfo.IsClear() && aInfo.m_iValue == ICount){
                    aInfo.Clear();
                    AddPopUp (aInfo);

                    return aInfo;
                }
            }
            return null;
        }

	/** ACHIEVEMENT_BOSS eType : 보스 종류, iSet : 난이도 'ObjectiveData Set Index랑 연동'
	 * Boss Achievement 를 위한 함수 */
        public ACHIEVEMENTINFO ReportBoss(ACHIEVEMENT_BOSS eType, int iSet){
            // The boss kind picks the entry by its position in the BOSS group. Each call marks one
            // difficulty set cleared, and a set that is already cleared returns null at once. The
            // popup and a non-null return come only on the call that completes the last uncleared
            // set among 0 to MAX_SET - 1. Per-set flags apply only when the entry's m_iGroup is 0;
            // for any other group every set shares one flag, so the first call already counts as
            // all sets cleared.
            ArrayList arrInfo = m_arrAchievement[(int)ACHIEVEMENT_TYPE.BOSS];
	
            ACHIEVEMENTINFO aInfo = (ACHIEVEMENTINFO)arrInfo[(int)eType];
            if(false == aInfo.IsClear (iSet)){
                aInfo.Clear(iSet);

                bool bClear = true;
                for(int i = 0; i < GameSetting.MAX_SET; i++){	//쉬움 보통 어려움 지옥 광기 는 5개 난이도임.
                    if(false == aInfo.IsClear(i)){
                        bClear = false;
                    }
                }
                if(bClear){
                    //팝업 표시관련으로 리턴
                    AddPopUp (aInfo);
                    return aInfo;
                }
            }
            return null;
        }

	/** Profile Achievement 를 위한 함수 */
        public ACHIEVEMENTINFO ReportProfile(ACHIEVEMENT_PROFILE eType, int ICount){
            // The profile kind is the position in the PROFILL group, and clearing needs the count
            // to equal m_iValue exactly.
            ArrayList arrInfo = m_arrAchievement[(int)ACHIEVEMENT_TYPE.PROFILL];
            ACHIEVEMENTINFO aInfo = (ACHIEVEMENTINFO)arrInfo[(int)eType];

            if(false == aInfo.IsClear() && aInfo.m_iValue == ICount){
                aInfo.Clear();
                AddPopUp (aInfo);

                return aInfo;
            }
         
            return null;
        }

	/**업적 팝업을 위한 정보 추가*/
        public void AddPopUp(ACHIEVEMENTINFO aInfo){
            //보상 설정
            GameManager.instance.BlitTime += aInfo.m_iBullet;
            // Rewards are added to the game state before the popup is queued, and every Report
            // path that clears an entry comes through here.
            GameManager.instance.Grenade += aInfo.m_iGranade;
            GameManager.instance.PurchaseStamina(aInfo.m_iStamina);

            PopUpManager.instance.AddAchievement(aInfo, this.gameObject);
        }

    public ArrayList GetArrayObjective ()
    {
        return m_arrObjective;
    }

    /// <summary>
    /// Reads every Objective element into an ObjectiveData and appends it in file order. Unlike the
    /// achievement loader, there is no bucketing by group, and fields missing from an element stay
    /// 0.
    /// </summary>
    private void ReadObjectiveData ()
    {
        TextAsset mXmlPoints = (TextAsset)Resources.Load("Scripts/Objective");

        string strXmlStr = mXmlPoints.text;
        TinyXmlReader xmlReader = new TinyXmlReader(strXmlStr);
        
        while (xmlReader.Read())
        {
            if (xmlReader.tagName == "Objective" && xmlReader.isOpeningTag)
            {
                ObjectiveData mInfo = new ObjectiveData();
                
                while (xmlReader.Read("Objective"))
                {
                    if (xmlReader.tagName == "set" && xmlReader.isOpeningTag)
                    {
                        mInfo.iSet = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "group" && xmlReader.isOpeningTag)
                    {
                        mInfo.iGroup = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "id" && xmlReader.isOpeningTag)
                    {
                        mInfo.iId = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "value1" && xmlReader.isOpeningTag)
                    {
                        mInfo.iValue1 = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "exp" && xmlReader.isOpeningTag)
                    {
                        mInfo.iExp = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "gp" && xmlReader.isOpeningTag)
                    {
                        mInfo.iGp = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "bullettime" && xmlReader.isOpeningTag)
                    {
                        mInfo.iBlitTime = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "grenade" && xmlReader.isOpeningTag)
                    {
                        mInfo.iGrenade = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "stamina" && xmlReader.isOpeningTag)
                    {
                        mInfo.iStamina = System.Convert.ToInt32(xmlReader.content);
                    }
                 
                }
                m_arrObjective.Add(mInfo);
            }
        }

        
    }

    /// <summary>
    /// Among objectives of the given set that are not yet successful, returns the one with the
    /// smallest group no larger than MAX_GROUP. With groups 1, 2 and 3 in set 0 and group 1 done,
    /// it returns a group 2 entry; on equal groups the later entry wins because the test uses
    /// &lt;=. Returns null when every group in the set is done or the set has no objectives.
    /// </summary>
    public ObjectiveData GetCurrentGroup(int iSet)
    {
        int iMaxGroup = AchievementManager.MAX_GROUP;
        ObjectiveData data = null;
        
        foreach (ObjectiveData info in m_arrObjective)
        {
            if (info.iSet == iSet && !info.Success)
                if (info.iGroup <= iMaxGroup)
                {
                    iMaxGroup = info.iGroup;
                    data = info;
                }
        }

        if (data != null)
            return data;


        return null;
    }

    /// <summary>
    /// Reports the purchased-gun count to the leaderboard on every call. It clears the all-guns
    /// profile achievement only when every gun is owned, and ReportProfile needs that entry's
    /// m_iValue to be 1 to match the passed count.
    /// </summary>
    public void AllGunPurchaseCheak()
    {
        int iAllGun = GunManager.instance.AllGunData.Count;
        int iGunPurchase = GunManager.instance.GetAllGunPurchaseCount();

        LeaderBoardManager.instance.ReportScore("H006", iGunPurchase);
        
        if (iAllGun == iGunPurchase)
        {
            ReportProfile(ACHIEVEMENT_PROFILE.ALLGUN,1);
        }
    }
}

/// <summary>
/// Definition of one achievement tier. Its cleared state lives in PlayerPrefs rather than in a
/// field, so it persists across sessions and is shared by every instance with the same m_strId.
/// </summary>
public class ACHIEVEMENTINFO {
    public int m_iGroup;
    public int m_iId;
    public string m_strId;
    public string m_strName;
    public string m_strCondition;	//업적 달성조건 명시 //예 : "유령을 50회 이상 잡으세요"
    public string m_strCondition1;
    public int m_iBullet;	//보상내용
    public int m_iGranade;	//보상내용
    public int m_iStamina;	//보상내용
    public int m_iValue;	//달성 조건	불값 (예 지옥문에서 50회 이상 잡기 라면 50)

    public ACHIEVEMENTINFO()
    {
        m_iGroup = 0;
        m_iId = 0;
        m_strId = string.Empty;
        m_strName = string.Empty;
        m_strCondition = string.Empty;
        m_strCondition1 = string.Empty;
        m_iBullet = 0;
        m_iGranade = 0;
        m_iStamina = 0;
        m_iValue = 0;

    }

/// <summary>
/// Group 0 entries keep one flag per difficulty set, keyed by m_strId with the set number appended;
/// other groups use m_strId alone and ignore iSet. The stored value is 1, and IsClear treats any
/// positive value as cleared.
/// </summary>
public void Clear(int iSet = 0){
        if (m_iGroup == 0)
            PlayerPrefs.SetInt(m_strId + iSet.ToString(), 1);
        else
            PlayerPrefs.SetInt(m_strId, 1);
    }
	public bool IsClear(int iSet = 0){
		if (m_iGroup == 0) {
			int iSuccess = PlayerPrefs.GetInt (m_strId + iSet.ToString (), 0);
			if (0 < iSuccess) {
				return true;
			}
		} else {
			int iSuccess = PlayerPrefs.GetInt (m_strId, 0);
			if (0 < iSuccess){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Joins group, id and string id with leading underscores: group 2, id 5 and string id K give
	/// _2_5_K.
	/// </summary>
	public override string ToString()
	{
      string str = string.Empty;
      
        str = str + "_" + m_iGroup.ToString();
        str = str + "_" + m_iId.ToString();
        str = str + "_" + m_strId;

        return str ;
    }
}

/// <summary>
/// One objective definition read from the Objective XML. Its completion flag is stored in
/// PlayerPrefs rather than in a field.
/// </summary>
public class ObjectiveData
{
    public int iSet;
    public int iGroup;
    public int iId;
    public int iValue1;
    public int iExp;
    public int iGp;
    public int iGrenade;
    public int iBlitTime;
    public int iStamina;

    /// <summary>
    /// The key includes the id, so unlike the Success key it is distinct for each objective.
    /// </summary>
    public string AddressStr
    {
        get
        {
            return "hobjective" + iSet.ToString()  + "_" + iGroup.ToString() + "_" + iId.ToString();
        }
    }

    public bool Success
    {
        get
        {
            // The key holds only set and group, for example 1_3 for set 1 and group 3, so every
            // objective in that group shares one success flag, and setting it on one marks them
            // all.
            string str = iSet.ToString() + "_" + iGroup.ToString();
            
            if (PlayerPrefs.GetInt(str,0) == 0)
                return false;
            else
                return true;
        }

        set
        {
            string str = iSet.ToString() + "_" + iGroup.ToString();

            if (value == false)
                PlayerPrefs.SetInt(str, 0);
            else
                PlayerPrefs.SetInt(str, 1);
        }
    }
}
