/*
 * Loads supply entries from the Scripts/Supply XML asset into a list and tracks a completion flag
 * for each entry in PlayerPrefs, under a key built from its id. Init must run before GetArrSupply
 * returns anything, and the list it returns is the live one.
 */
using System;
using System.Collections;
using UnityEngine;


public struct SupplyData
{
    public int m_iId;
    public eSUPPLY m_eType;

    public int m_iBonus_Granade;
    public int m_iBonus_Bullet;
    public int m_iBonus_Gp;

    public int m_iValue1 ;  //스토어일 경우 itemType, 이외 다른 용도
    public int m_iValue2 ;  //스토어일 경우 itemId, 이외 다른 용도
    public int m_iValue3 ;  // 이외 다른 용도 - player 데이터 번호

    public string m_strTitle;

    /// <summary>
    /// The flag lives only in PlayerPrefs under "Supply" plus the id, e.g. "Supply7" for id 7, so
    /// copies of the struct, and entries sharing an id, share one flag. Any stored value above zero
    /// reads as true.
    /// </summary>
    public bool Success //보급품을 둘러봤는지 여부, 첫 실행이후 변화 없으면 성공적으로 둘러본 것임 
    {
        get{
            string strSupply = "Supply" + m_iId.ToString();
            if(0 < PlayerPrefs.GetInt(strSupply,0)){return true;}
            return false;
        }
        set{
            string strSupply = "Supply" + m_iId.ToString();
            if (!value) { PlayerPrefs.SetInt(strSupply, 0); }
            else { PlayerPrefs.SetInt(strSupply, 1); }
        }
    }
}
public class SupplyDataScript 
{
    private ArrayList m_arrSupplyData = new ArrayList();
    public SupplyDataScript() { }

    public void Init()
    {
        LoadSupply();
    }

    public ArrayList GetArrSupply()
    {
        return m_arrSupplyData;
    }

    private void LoadSupply()
    {
        TextAsset data = (TextAsset)Resources.Load("Scripts/Supply");
        string textFile = data.text;
        //textFile를 XML 파싱
        TinyXmlReader xReader = new TinyXmlReader(textFile);

        while (xReader.Read())
        {
            //Supply탭 시작일 경우
            if (xReader.tagName == "Supply" && xReader.isOpeningTag)
            {
                SupplyData supply = new SupplyData();
                //Supply 탭의 끝까지 파싱
                while (xReader.Read("Supply"))
                {
                    if (xReader.tagName == "Id" && xReader.isOpeningTag) { supply.m_iId = Convert.ToInt32(xReader.content); }
                    // The integer is cast to eSUPPLY without a range check, so any number in the
                    // file becomes the enum value.
                    if (xReader.tagName == "Type" && xReader.isOpeningTag) { supply.m_eType = (eSUPPLY)Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Granade" && xReader.isOpeningTag) { supply.m_iBonus_Granade = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Bullet" && xReader.isOpeningTag) { supply.m_iBonus_Bullet = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Gp" && xReader.isOpeningTag) { supply.m_iBonus_Gp = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Value1" && xReader.isOpeningTag) { supply.m_iValue1 = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Value2" && xReader.isOpeningTag) { supply.m_iValue2 = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Value3" && xReader.isOpeningTag) { supply.m_iValue3 = Convert.ToInt32(xReader.content); }
                }
                bool def = supply.Success;
                // Entries are kept in file order, duplicate ids included.
                m_arrSupplyData.Add(supply);
            }
        }
    }
}
