using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// Holds the picture addresses of the Facebook feeds, one entry per feed type and count.
/// </summary>
public class FacebookMessageDataScript
{
    private ArrayList arrAllMessageData = new ArrayList();

    public FacebookMessageDataScript() { }

    public void Init()
    {
        LoadFacebookMessageData();
    }

    /// <summary>
    /// Returns the address of the entry with this feed type (FEEDMESSAGE) and count. With no such
    /// count the first entry of the type is used, and with no entry of the type the address is
    /// empty.
    /// </summary>
    public string GetFacebookMessage(int iFeed, string strCount)
    {
        string strAddress = string.Empty;

        for (int i = 0; i < arrAllMessageData.Count; i++)
        {
            FacebookMessage message = (FacebookMessage)arrAllMessageData[i];
            if (iFeed != message.Type) { continue; }
            if (strCount == message.Count) { return message.Address; }
            if (string.Empty == strAddress) { strAddress = message.Address; }
        }

        return strAddress;
    }

    /// <summary>
    /// Each "FacebookMessage" element becomes one entry, in file order.
    /// </summary>
    private void LoadFacebookMessageData()
    {
        TextAsset data = (TextAsset)Resources.Load("Scripts/FacebookMessage");
        string textFile = data.text;
        TinyXmlReader xReader = new TinyXmlReader(textFile);

        while (xReader.Read())
        {
            if (xReader.tagName == "FacebookMessage" && xReader.isOpeningTag)
            {
                FacebookMessage message = new FacebookMessage();
                while (xReader.Read("FacebookMessage"))
                {
                    if (xReader.tagName == "Type" && xReader.isOpeningTag) { message.Type = Convert.ToInt32(xReader.content); }
                    if (xReader.tagName == "Count" && xReader.isOpeningTag) { message.Count = Convert.ToString(xReader.content); }
                    if (xReader.tagName == "Address" && xReader.isOpeningTag) { message.Address = Convert.ToString(xReader.content); }
                }

                arrAllMessageData.Add(message);
            }
        }
    }
}
