/*
 * Loads reward tables for Facebook and Twitter sharing from two XML text assets and returns the
 * entry for a given share count. Init fills both lists through LoadBonus, with each SnsBonus
 * element becoming one SnsBonusData. The getters index by count and, once the count runs past the
 * table, fall back to a fixed bonus of 100 Gp with zero grenades and zero bullets.
 */
using System;
using System.Collections;
using UnityEngine;

public struct SnsBonusData
{
    public int m_iId;
    public int m_iBonus_Granade;
    public int m_iBonus_Bullet;
    public int m_iBonus_Gp;

    public SnsBonusData(int iId, int iBonusGranade, int iBonusBullet, int iBonusGp)
    {
        m_iId				= iId;
		m_iBonus_Granade	= iBonusGranade;
		m_iBonus_Bullet		= iBonusBullet;
		m_iBonus_Gp			= iBonusGp;
    }
}

public class SNSBonusScript
{
    private ArrayList m_arrFaceBookData = new ArrayList();
    private ArrayList m_arrTwitterData = new ArrayList();

    public SNSBonusScript() { }

    public void Init()
    {
        LoadBonus(m_arrFaceBookData, "Scripts/FacebookBonus");
        LoadBonus(m_arrTwitterData, "Scripts/TwitterBonus");
    }

    /// <summary>
    /// Appends to the list passed in rather than replacing it, so calling Init twice duplicates
    /// every entry. If the asset is not found, Resources.Load returns null and reading its text
    /// throws.
    /// </summary>
    private void LoadBonus(ArrayList arrData, string strName)
    {
        TextAsset data = (TextAsset)Resources.Load(strName);
        string textFile = data.text;
        //textFile를 XML 파싱
        TinyXmlReader xReader = new TinyXmlReader(textFile);

        while (xReader.Read())
        {
            if (xReader.tagName == "SnsBonus" && xReader.isOpeningTag)
            {
                SnsBonusData bonus = new SnsBonusData();
                //SnsBonus 탭의 끝까지 파싱
                while (xReader.Read("SnsBonus"))
                {
                    if (xReader.tagName == "Id" && xReader.isOpeningTag) { bonus.m_iId = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Granade" && xReader.isOpeningTag) { bonus.m_iBonus_Granade = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Bullet" && xReader.isOpeningTag) { bonus.m_iBonus_Bullet = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Gp" && xReader.isOpeningTag) { bonus.m_iBonus_Gp = Convert.ToInt32(xReader.content); }
                }

                arrData.Add(bonus);
            }
        }
    }
    /// <summary>
    /// Reads FacebookBonus elements instead of SnsBonus ones and appends them to the Facebook list.
    /// </summary>
    private void LoadFaceBookBonus()
    {
        //FacebookBonus 파일을 로드
        TextAsset data = (TextAsset)Resources.Load("Scripts/FacebookBonus");
        string textFile = data.text;
        //textFile를 XML 파싱
        TinyXmlReader xReader = new TinyXmlReader(textFile);

        while (xReader.Read())
        {
            if (xReader.tagName == "FacebookBonus" && xReader.isOpeningTag)
            {
                SnsBonusData bonus = new SnsBonusData();
                //FacebookBonus 탭의 끝까지 파싱
                while (xReader.Read("FacebookBonus"))
                {
                    if (xReader.tagName == "Id" && xReader.isOpeningTag) { bonus.m_iId = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Granade" && xReader.isOpeningTag) { bonus.m_iBonus_Granade = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Bullet" && xReader.isOpeningTag) { bonus.m_iBonus_Bullet = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Gp" && xReader.isOpeningTag) { bonus.m_iBonus_Gp = Convert.ToInt32(xReader.content); }
                }

                m_arrFaceBookData.Add(bonus);
            }
        }
    }

    /// <summary>
    /// The count is a zero-based index in file order: count 0 returns the first loaded entry, and
    /// with three entries, any count of 3 or more returns the fallback. A negative count is not
    /// checked and makes the ArrayList indexer throw.
    /// </summary>
    public SnsBonusData GetFaceBookBonus(int iCount) 
    {
		if (iCount < m_arrFaceBookData.Count) 
		{
			return (SnsBonusData)m_arrFaceBookData[iCount];
		}
        return new SnsBonusData(0, 0, 0, 100); 
    }

    /// <summary>
    /// Same indexing and fallback as GetFaceBookBonus, applied to the Twitter table.
    /// </summary>
    public SnsBonusData GetTwitterBonus(int iCount)
    {
		if (iCount < m_arrTwitterData.Count) 
		{
			return (SnsBonusData)m_arrTwitterData[iCount];	
		}

        return new SnsBonusData(0, 0, 0, 100);         
    }
}
