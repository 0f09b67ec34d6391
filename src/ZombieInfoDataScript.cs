/*
 * Loads zombie stats from the Scripts/Game/Zombieinfo XML asset and serves them both as an ordered
 * list and by a group-and-id key. Init must run before either is read. Each Zombie element becomes
 * one ZombieInfoData. An element whose group and id repeat an earlier one is dropped, so the first
 * occurrence wins, and both collections hold the same entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieInfoDataScript : MonoBehaviour 
{
    private ArrayList m_arrZombieInfoData = new ArrayList();
    /// <summary>
    /// Keyed by group and id joined with an underscore, e.g. group 2 and id 5 give "2_5".
    /// </summary>
    private Dictionary<string, ZombieInfoData> m_arrRefZombie = new Dictionary<string, ZombieInfoData>();

    public ZombieInfoDataScript() { }

    public void Init()
    {
        ZombieInfoLoad();
    }

    // Use this for initialization
    void Start()
    { 
    }

    void ZombieInfoLoad()
    {
        string strZombieInfo = "Scripts/Game/Zombieinfo";
        ZombieInfoReadXml(strZombieInfo);
    }

    void ZombieInfoReadXml(string strFileName)
    { 
        //Zombie 파일을 로드
        TextAsset data = (TextAsset)Resources.Load(strFileName);
        string textFile = data.text;
        //textFile를 XML 파싱
        TinyXmlReader xReader = new TinyXmlReader(textFile);

        while (xReader.Read())
        {
            //Zombie탭 시작일 경우
            if (xReader.tagName == "Zombie" && xReader.isOpeningTag)
            {
                ZombieInfoData cData = new ZombieInfoData();
                //Zombie 탭의 끝까지 파싱
                while (xReader.Read("Zombie"))
                {
                    if (xReader.tagName == "group" && xReader.isOpeningTag) { cData.iGroup = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "id" && xReader.isOpeningTag) { cData.iId = Convert.ToInt32(xReader.content); }
                    
                    if (xReader.tagName == "Move" && xReader.isOpeningTag)
                    {
                        int iMove = Convert.ToInt32(xReader.content);
                        // The Move number is cast to ZOMBIE_MOVE without a range check.
                        cData.zMoveType = (ZOMBIE_MOVE)iMove;
                    }
                   
                    if (xReader.tagName == "Energy" && xReader.isOpeningTag)
                    {
                        cData.iEnergy = Convert.ToInt32(xReader.content);
                    }
                   
                    if (xReader.tagName == "AttackDamage" && xReader.isOpeningTag)
                    {
                        cData.iAttackDamage = Convert.ToInt32(xReader.content);
                    }

                    if (xReader.tagName == "AttackTime" && xReader.isOpeningTag)
                    {
                        cData.fAttackTime = (float)Convert.ToDouble(xReader.content);
                    }

                    if (xReader.tagName == "MoveSpeed" && xReader.isOpeningTag)
                    {
                        cData.fMoveSpeed = (float)Convert.ToDouble(xReader.content);
                    }

                    if (xReader.tagName == "EndZombieLine" && xReader.isOpeningTag)
                    {
                        cData.fEndZombieLine = (float)Convert.ToDouble(xReader.content);
                    }
                }

                
                // GetZombieInfoData builds its key the same way, so the two must stay in step.
                string strWayKey = (cData.iGroup).ToString() + "_" + (cData.iId).ToString();
                // The check keeps the list and the dictionary in step: a duplicate key is skipped
                // for both.
                if (!m_arrRefZombie.ContainsKey(strWayKey))
                {
                    m_arrRefZombie.Add(strWayKey, cData);
                    m_arrZombieInfoData.Add(cData);

                }
            }
        }
    }
	
    public ArrayList AllZombiData
    {
        get { return m_arrZombieInfoData; }
    }

    /// <summary>
    /// Uses the dictionary indexer, so an unknown group-and-id pair throws KeyNotFoundException
    /// instead of returning a default.
    /// </summary>
    public ZombieInfoData GetZombieInfoData(int iGroup, int iId)
    {
        string strWayKey = (iGroup).ToString() + "_" + (iId).ToString();
        return m_arrRefZombie[strWayKey];
    }

	// Update is called once per frame
	void Update () {
	
	}
}
