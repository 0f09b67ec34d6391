/*
 * Loads the item catalogue from an XML text asset into a list of SItem records and answers lookups
 * by type and id, by product id, and per type. Init must run first, because every lookup reads the
 * list it fills, and the fallbacks index entry zero, so an empty catalogue makes them throw.
 * ItemData rebuilds the per-type array on each read. GetLevelUpItem finds the entry one id below a
 * level-up item of the same type.
 */
using System;
using System.Collections;
using UnityEngine;

public class ItemDataScript
{
    public const int FIRST_ID = 1;

    private ArrayList arrAllItemData = new ArrayList();
    /// <summary>
    /// One slot per ITEM value, indexed by iType; an iType at or above ITEM.MAX_ITEM makes
    /// SetItemData's indexing throw.
    /// </summary>
    private SItem[] m_AllItem = new SItem[(int)ITEM.MAX_ITEM];

    public ItemDataScript() { } //아이템 리스트 저장해놓기
    
    public void Init()
    {
        LoadItemData();
    }

    /// <summary>
    /// For a level-up item, the FIRST_ID entry always takes the slot, and a later level replaces it
    /// only when the entry already in the slot reports Purchased. With ids 1, 2, 3 listed in that
    /// order, non-consumable, and only 1 purchased, the slot ends on 2. Other consumable entries
    /// keep only FIRST_ID, and remaining entries overwrite, so the last one listed for a type wins.
    /// </summary>
    private void SetItemData()
    {
        for (int i = 0; i < arrAllItemData.Count; i++)
        {
            SItem sData = (SItem)(arrAllItemData[i]);
            if (GameSetting.instance.IsLevelUpItem(sData))
            {
                SItem sItem = m_AllItem[sData.iType];
                if (sData.iId == FIRST_ID) { m_AllItem[sData.iType] = sData; }
                if (!sItem.Purchased) { continue; }
            }
            if (sData.bConsume && sData.iId != FIRST_ID) { continue; }
            m_AllItem[sData.iType] = sData;
        }
    }

    /// <summary>
    /// Linear scan over the catalogue; when no entry matches, the first catalogue entry is
    /// returned.
    /// </summary>
    public SItem GetItem(int iType, int iId)
    {
        for (int i = 0; i < arrAllItemData.Count; i++)
        {
            SItem sData = (SItem)(arrAllItemData[i]);
            if (sData.iType == iType && sData.iId == iId) { return sData; }
        }

        return (SItem)(arrAllItemData[0]);
    }

    /// <summary>
    /// Same scan and same first-entry fallback as GetItem, matching on product id only.
    /// </summary>
    public SItem GetIdItem(string strProductId)
    {
        for (int i = 0; i < arrAllItemData.Count; i++)
        {
            SItem sData = (SItem)(arrAllItemData[i]);
            if (sData.strProductID == strProductId)
            {
                return sData;
            }
        }

        return (SItem)(arrAllItemData[0]);
    }

    public ArrayList AllItem()
    {
        return arrAllItemData;
    }

    public SItem[] ItemData
    {
        get{
            SetItemData();
            return m_AllItem;
        }
    }

    /// <summary>
    /// For a level-up item, returns the entry one level below: the same type with id minus one. The
    /// first level and a purchased max-level item return themselves. Items that are not level-up
    /// items, or whose previous level is absent, also return the input. Example: type 3, id 4, not
    /// at max level, yields type 3, id 3.
    /// </summary>
    public SItem GetLevelUpItem(SItem sItem)
    {
        if (GameSetting.instance.IsLevelUpItem(sItem))
        {
            if (sItem.iId == FIRST_ID) { return sItem; }
            if (GameSetting.instance.IsMaxLevel(sItem) && sItem.Purchased) { return sItem; }
            int iPreLevel = sItem.iId - 1;
            foreach (SItem x in arrAllItemData)
            {
                if (x.iType == sItem.iType && iPreLevel == x.iId)//현재아이템보다 하나 작은 등급의 아이템을 구한다.
                {
                    return x;
                }
            }
        }
        return sItem;
    }

    /// <summary>
    /// Marks an item purchased and equipped when its product id appears in the local list; with the
    /// list as written, nothing matches.
    /// </summary>
    private void SetTestItem(ref SItem sItem)
    {
        string[] arrTestItem = 
        {
        };

        foreach (string strItem in arrTestItem)
        {
            if (sItem.strProductID == strItem)
            {
                sItem.Purchased = true;
                sItem.Equip = true;
            }
        }
    }

    /// <summary>
    /// Each Item element becomes one record, with its child tags read up to the closing Item tag;
    /// unknown tags are ignored, and the product id tag is matched exactly as spelled here. A
    /// non-numeric number field makes Convert throw and stops the load.
    /// </summary>
    private void LoadItemData()
    {
        //Item 파일을 로드
        TextAsset data = (TextAsset)Resources.Load(GameSetting.instance.STR_ITEMDATA);
        string textFile = data.text;
        //textFile를 XML 파싱
        TinyXmlReader xReader = new TinyXmlReader(textFile);

        while (xReader.Read())
        {
            if (xReader.tagName == "Item" && xReader.isOpeningTag)
            {
                SItem item = new SItem();
                //Item 탭의 끝까지 파싱
                while (xReader.Read("Item"))
                {
                    if (xReader.tagName == "type" && xReader.isOpeningTag) { item.iType = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "id" && xReader.isOpeningTag) { item.iId = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "name" && xReader.isOpeningTag) { item.strName = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "prouductId" && xReader.isOpeningTag) { item.strProductID = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "price" && xReader.isOpeningTag) { item.strPrice = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "consume" && xReader.isOpeningTag)
                    { 
                        int iConsume = Convert.ToInt32(xReader.content); 
                        // Any non-zero consume value counts as consumable.
                        item.bConsume = (iConsume == 0) ? false : true; 
                    }
                    if (xReader.tagName == "count" && xReader.isOpeningTag) { item.iPurchaseCount = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "rate" && xReader.isOpeningTag) { item.fRate = (float)Convert.ToDouble(xReader.content); }
                }
                // Every item starts unpurchased; only the test path can change that, and only for
                // non-consumable items.
                item.Purchased = false;
                if(GameManager.instance.Test())
                {
                    if (!item.bConsume)
                    {
                        SetTestItem(ref item);
                    }
                } 
                arrAllItemData.Add(item);
            }
        }
    }
}
