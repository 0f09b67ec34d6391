/*
 * Holds two lists of multilingual notice records, one for notices and one for ads, parsed from XML
 * strings the caller passes in, and returns their text in a chosen language. LoadNoticeTextData
 * replaces the notice list, while LoadADTextData appends to the ad list. GetNoticeText and
 * GetADText each build a fresh list with one string per record in the chosen language; an
 * unrecognised language code yields an empty list.
 */
using System;
using System.Collections;
using UnityEngine;


public class NoticeTextDataScript:MonoBehaviour
{
    private ArrayList arrAllTextData = new ArrayList();
    private ArrayList arrAllADTextData = new ArrayList();
    /// <summary>
    /// Both accessors return the live lists, so changes made by callers affect later lookups.
    /// </summary>
    public ArrayList AllNoticeText() { return arrAllTextData; }
    public ArrayList AllADText() { return arrAllADTextData; }
    /// <summary>
    /// Language codes are matched exactly and case-sensitively: KO reads the KR field, and both CH
    /// and ZH read CH. Example: three loaded records and "JA" give three strings in load order, and
    /// a record that had no JA tag contributes its unset JA field.
    /// </summary>
    public ArrayList GetADText(string strLanguage)
    {
        ArrayList arrTextData = new ArrayList();

        for(int i = 0; i < arrAllADTextData.Count; i++)
        {
            TNotice Notice = (TNotice)arrAllADTextData[i];
            if ("EN" == strLanguage) { arrTextData.Add(Notice.EN); }
            else if ("KO" == strLanguage) { arrTextData.Add(Notice.KR); }
            else if ("JA" == strLanguage) { arrTextData.Add(Notice.JA); }
            else if ("CH" == strLanguage || "ZH" == strLanguage) { arrTextData.Add(Notice.CH); }
            else if ("DE" == strLanguage) { arrTextData.Add(Notice.DE); }
            else if ("FR" == strLanguage) { arrTextData.Add(Notice.FR); }
            else if ("PT" == strLanguage) { arrTextData.Add(Notice.PT); }
            else if ("RU" == strLanguage) { arrTextData.Add(Notice.RU); }
            else if ("ES" == strLanguage) { arrTextData.Add(Notice.ES); }
        }

        return arrTextData;
    }

    /// <summary>
    /// Same language mapping as GetADText, applied to the notice list.
    /// </summary>
    public ArrayList GetNoticeText(string strLanguage)
    {
        ArrayList arrTextData = new ArrayList();

        for (int i = 0; i < arrAllTextData.Count; i++)
        {
            TNotice Notice = (TNotice)arrAllTextData[i];
            if ("EN" == strLanguage) { arrTextData.Add(Notice.EN); }
            else if ("KO" == strLanguage) { arrTextData.Add(Notice.KR); }
            else if ("JA" == strLanguage) { arrTextData.Add(Notice.JA); }
            else if ("CH" == strLanguage || "ZH" == strLanguage) { arrTextData.Add(Notice.CH); }
            else if ("DE" == strLanguage) { arrTextData.Add(Notice.DE); }
            else if ("FR" == strLanguage) { arrTextData.Add(Notice.FR); }
            else if ("PT" == strLanguage) { arrTextData.Add(Notice.PT); }
            else if ("RU" == strLanguage) { arrTextData.Add(Notice.RU); }
            else if ("ES" == strLanguage) { arrTextData.Add(Notice.ES); }
        }

        return arrTextData;
    }

    /// <summary>
    /// Parses the given string directly instead of loading a Resources asset; clearing first makes
    /// each call a full replacement of the notice list.
    /// </summary>
    public void LoadNoticeTextData(string Text)
    {
        string textFile = Text;
        //textFile를 XML 파싱
        TinyXmlReader xReader = new TinyXmlReader(textFile);
        arrAllTextData.Clear();

        while (xReader.Read())
        {
            // Each Notice element becomes one record, with child tags read up to its closing tag;
            // a repeated language tag overwrites the earlier value.
            if (xReader.tagName == "Notice" && xReader.isOpeningTag)
            {
                TNotice notice = new TNotice();
                //Notice 탭의 끝까지 파싱
                while (xReader.Read("Notice"))
                {
                    if (xReader.tagName == "EN" && xReader.isOpeningTag) { notice.EN = Convert.ToString(xReader.content); }
                    // The KO tag is stored in the KR field, matching the lookup mapping.
                    if (xReader.tagName == "KO" && xReader.isOpeningTag) { notice.KR = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "JA" && xReader.isOpeningTag) { notice.JA = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "CH" && xReader.isOpeningTag) { notice.CH = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "DE" && xReader.isOpeningTag) { notice.DE = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "FR" && xReader.isOpeningTag) { notice.FR = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "PT" && xReader.isOpeningTag) { notice.PT = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "RU" && xReader.isOpeningTag) { notice.RU = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "ES" && xReader.isOpeningTag) { notice.ES = Convert.ToString(xReader.content); }
                }

                arrAllTextData.Add(notice);
            }
        }
    }

    /// <summary>
    /// Unlike LoadNoticeTextData, nothing is cleared here, so records from each call accumulate in
    /// the ad list.
    /// </summary>
    public void LoadADTextData(string Text)
    {
        string textFile = Text;
        //textFile를 XML 파싱
        TinyXmlReader xReader = new TinyXmlReader(textFile);

        while (xReader.Read())
        {
            if (xReader.tagName == "Notice" && xReader.isOpeningTag)
            {
                TNotice notice = new TNotice();
                //Notice 탭의 끝까지 파싱
                while (xReader.Read("Notice"))
                {
                    if (xReader.tagName == "EN" && xReader.isOpeningTag) { notice.EN = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "KO" && xReader.isOpeningTag) { notice.KR = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "JA" && xReader.isOpeningTag) { notice.JA = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "CH" && xReader.isOpeningTag) { notice.CH = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "DE" && xReader.isOpeningTag) { notice.DE = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "FR" && xReader.isOpeningTag) { notice.FR = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "PT" && xReader.isOpeningTag) { notice.PT = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "RU" && xReader.isOpeningTag) { notice.RU = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "ES" && xReader.isOpeningTag) { notice.ES = Convert.ToString(xReader.content); }
                }

                // Records keep document order, which is the order GetADText returns their strings
                // in.
                arrAllADTextData.Add(notice);
            }
        }
    }
}
