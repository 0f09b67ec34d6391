/*
 * Downloads in-app ad settings, per-language ad texts and ad images from addresses held by
 * NetworkManager, then shows an ad popup on title or result scenes. GetAppADState fetches the
 * settings XML, whose first AppAdData entry drives the title ad and whose second drives the result
 * ad. It then waits for the text downloads before starting the image downloads, which end by
 * calling SetAd. Downloaded data lives in static fields, and the static bState flag marks that the
 * first pass has run, so a later Init skips the downloads and calls SetAd straight away. Show
 * counts persist in EncryptedPlayerPrefs and limit each ad's displays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppAdManager : MonoBehaviour
{
    private static AppAdManager s_Instance = null;

    private string MARKET;

    /// <summary>
    /// These static lists outlive any single instance. arrAllAppAdData holds the title settings at
    /// index 0 and the result settings at index 1, and each text list holds one LLanguage per
    /// Notice element.
    /// </summary>
    private static ArrayList arrAllAppAdData = new ArrayList();
    private static ArrayList arrAllADTitleText = new ArrayList();
    private static ArrayList arrAllADResultText = new ArrayList();
    private static Texture2D TitleTexture = null;
    private static Texture2D ResultTexture = null;

    /// <summary>
    /// Set true at the end of the first image download pass, after SetAd; SetAppADState uses it to
    /// choose between downloading and showing the ad at once.
    /// </summary>
    public static bool bState = false;

    private AppAdManager()
    {
    }

    /// <summary>
    /// Returns the scene's component, creating a new GameObject with one whenever none is found.
    /// </summary>
    public static AppAdManager instance
    {
        get
        {
            if (null == s_Instance)
                s_Instance = FindObjectOfType(typeof(AppAdManager)) as AppAdManager;

            if (null == s_Instance)
            {
                GameObject adObj = new GameObject("AppAdManager");
                s_Instance = adObj.AddComponent(typeof(AppAdManager)) as AppAdManager;

                Debug.Log("Could not locate an AppAdManager object. \n AppAdManager was Generated Automaticly.");

            }
            return s_Instance;
        }
    }
    /// <summary>
    /// The market name is appended to every download address, so it selects which settings, text
    /// and image files are fetched.
    /// </summary>
    public void Init()
    {
        string strMarket = string.Empty;

        strMarket = "Google";
        MARKET = strMarket;

        SetAppADState();
	}

	/// <summary>
	/// Returns false instead of throwing when the settings download failed or had no entries, and
	/// that also stops the text and image downloads for this ad.
	/// </summary>
	public bool GetAppTitleState()
	{
		if(null == arrAllAppAdData || arrAllAppAdData.Count < 1)
			return false;
		else
		    return ((ADData)arrAllAppAdData[0]).bState;
	}

	public bool GetAppResultState()
	{
		if(null == arrAllAppAdData || arrAllAppAdData.Count < 2)
			return false;
		else
		    return ((ADData)arrAllAppAdData[1]).bState;
	}

	/// <summary>
	/// These getters index the list directly, so they need the settings to have loaded with at
	/// least one entry for the title getters and two for the result getters.
	/// </summary>
	public int GetADTitleCount()
	{
		return ((ADData)arrAllAppAdData[0]).iADCount;
	}

	public int GetADResultCount()
	{
		return ((ADData)arrAllAppAdData[1]).iADCount;
	}
	public bool GetAdTitleSound()
	{
		return ((ADData)arrAllAppAdData[0]).bSound;
	}
	public bool GetAdResultSound()
	{
		return ((ADData)arrAllAppAdData[1]).bSound;
	}
	public string GetADTitleLink()
	{
		return ((ADData)arrAllAppAdData[0]).strLink;
	}
	public string GetADResultLink()
	{
		return ((ADData)arrAllAppAdData[1]).strLink;
	}

	public Texture2D GetTitleTexture()
	{
		return TitleTexture;
	}
	public Texture2D GetResultTexture()
	{
		return ResultTexture;
	}

    /// <summary>
    /// Picks one language field from each title Notice, in order. CH and ZH both map to the CH
    /// text, and an unknown code yields an empty list, so the popup gets no text lines.
    /// </summary>
    public ArrayList GetADTitleText(string strLanguage)
    {
        ArrayList arrADTitleText = new ArrayList();

        for (int i = 0; i < arrAllADTitleText.Count; i++)
        {
            LLanguage tempInfo = (LLanguage)arrAllADTitleText[i];
            if ("EN" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.EN);
            }
            else if ("KO" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.KO);
            }
            else if ("JA" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.JA);
            }
            else if ("CH" == strLanguage || "ZH" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.CH);
            }
            else if ("DE" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.DE);
            }
            else if ("FR" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.FR);
            }
            else if ("PT" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.PT);
            }
            else if ("RU" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.RU);
            }
            else if ("ES" == strLanguage)
            {
                arrADTitleText.Add(tempInfo.ES);
            }
        }
        return arrADTitleText;
    }
    /// <summary>
    /// Uses the same language selection as the title texts, applied to the result Notices.
    /// </summary>
    public ArrayList GetADResultText(string strLanguage)
    {
        ArrayList arrADResultText = new ArrayList();

        for (int i = 0; i < arrAllADResultText.Count; i++)
        {
            LLanguage tempInfo = (LLanguage)arrAllADResultText[i];
            if ("EN" == strLanguage)
            {
                arrADResultText.Add(tempInfo.EN);
            }
            else if ("KO" == strLanguage)
            {
                arrADResultText.Add(tempInfo.KO);
            }
            else if ("JA" == strLanguage)
            {
                arrADResultText.Add(tempInfo.JA);
            }
            else if ("CH" == strLanguage || "ZH" == strLanguage)
            {
                arrADResultText.Add(tempInfo.CH);
            }
            else if ("DE" == strLanguage)
            {
                arrADResultText.Add(tempInfo.DE);
            }
            else if ("FR" == strLanguage)
            {
                arrADResultText.Add(tempInfo.FR);
            }
            else if ("PT" == strLanguage)
            {
                arrADResultText.Add(tempInfo.PT);
            }
            else if ("RU" == strLanguage)
            {
                arrADResultText.Add(tempInfo.RU);
            }
            else if ("ES" == strLanguage)
            {
                arrADResultText.Add(tempInfo.ES);
            }
        }
        return arrADResultText;
    }
    /// <summary>
    /// The first call starts the whole download chain. Later calls, with bState already true, reuse
    /// the static data and show the ad at once.
    /// </summary>
    private void SetAppADState()
    {
        if (false == bState)
        {
            StartCoroutine(GetAppADState());
        }
        else
        {
            SetAd();
        }
    }

	/// <summary>
	/// If the settings download fails, nothing is parsed and the state getters return false, so no
	/// texts or images are fetched. SetAd then returns early on the null texture, yet bState still
	/// becomes true.
	/// </summary>
	public IEnumerator GetAppADState()
	{
        string strAdress = NetworkManager.instance.strIpADData;

        // The file name is the market name followed by AppADData.xml, placed under the address
        // NetworkManager supplies.
        WWW wwwADData = new WWW(strAdress + MARKET + "AppADData.xml");
		yield return wwwADData;
		
		if (wwwADData.error == null){
			LoadAdData(wwwADData.text);
		}
        // The texts are loaded first, so SetAd, run at the end of the texture download, has them.
        yield return SetAdText();
        SetAdTexture();
	}
    private void SetAdTexture()
    {
        StartCoroutine(LoadAdTexture());
    }
    /// <summary>
    /// Returns the Coroutine so GetAppADState can yield on it and wait for the texts.
    /// </summary>
    private Coroutine SetAdText()
    {
        return StartCoroutine(LoadAdText());
    }
    
    /// <summary>
    /// Each image is fetched only when its ad is enabled, one after the other. A failed download
    /// leaves that texture null, so SetAd shows nothing for that scene.
    /// </summary>
    private IEnumerator LoadAdTexture()
    {
        string strTitleAdress = NetworkManager.instance.strIpADTitle;
        string strResultAdress = NetworkManager.instance.strIpADResult;

        if (GetAppTitleState())
        {
					WWW wTitle = new WWW(strTitleAdress + MARKET + ".png");
					yield return wTitle;
		            
					if(wTitle.error == null)
					{
						TitleTexture = wTitle.texture;
					}
        }
		
		if (GetAppResultState())
		{
				WWW wResult = new WWW(strResultAdress + MARKET + ".png");
				yield return wResult;	
				
				if(wResult.error == null)
				{
					ResultTexture = wResult.texture;
				}
		}
		// SetAd runs only after the texture download, because it returns early while the texture
		// of the current scene's ad is null.
		if (!bState)
		{
			SetAd();
			bState = true;
		}
	}

	/// <summary>
	/// Uses the same base addresses as the images, with .xml in place of .png.
	/// </summary>
	private IEnumerator LoadAdText()
	{
        string strTitleAdress = NetworkManager.instance.strIpADTitle;
        string strResultAdress = NetworkManager.instance.strIpADResult;

        if (GetAppTitleState())
		{
            WWW wTitle = new WWW(strTitleAdress + MARKET + ".xml");
			yield return wTitle;
			
			if (wTitle.error == null)
			{
				LoadADTitleText(wTitle.text);
			}
		}
		
		if (GetAppResultState())
		{
            WWW wResult = new WWW(strResultAdress + MARKET + ".xml");
            yield return wResult;
				
			if (wResult.error == null)
			{
				LoadADResultText(wResult.text);
			}
		}	
	}
    /// <summary>
    /// Appends one LLanguage per Notice element, and a missing language tag leaves that field
    /// unset. Each parse appends, so entries add up in the static list.
    /// </summary>
    public void LoadADTitleText(string strText)
    {
        TinyXmlReader xmlReader = new TinyXmlReader(strText);
        while (xmlReader.Read())
        {
            if (xmlReader.tagName == "Notice" && xmlReader.isOpeningTag)
            {
                LLanguage text = new LLanguage();

                while (xmlReader.Read("Notice"))
                {
                    if (xmlReader.tagName == "EN" && xmlReader.isOpeningTag) text.EN = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "KO" && xmlReader.isOpeningTag) text.KO = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "JA" && xmlReader.isOpeningTag) text.JA = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "CH" && xmlReader.isOpeningTag) text.CH = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "DE" && xmlReader.isOpeningTag) text.DE = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "FR" && xmlReader.isOpeningTag) text.FR = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "PT" && xmlReader.isOpeningTag) text.PT = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "RU" && xmlReader.isOpeningTag) text.RU = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "ES" && xmlReader.isOpeningTag) text.ES = System.Convert.ToString(xmlReader.content);
                }
                arrAllADTitleText.Add(text);
            }
        }
    }
    public void LoadADResultText(string strText)
    {
        TinyXmlReader xmlReader = new TinyXmlReader(strText);
        while (xmlReader.Read())
        {
            if (xmlReader.tagName == "Notice" && xmlReader.isOpeningTag)
            {
                LLanguage text = new LLanguage();

                while (xmlReader.Read("Notice"))
                {
                    if (xmlReader.tagName == "EN" && xmlReader.isOpeningTag) text.EN = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "KO" && xmlReader.isOpeningTag) text.KO = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "JA" && xmlReader.isOpeningTag) text.JA = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "CH" && xmlReader.isOpeningTag) text.CH = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "DE" && xmlReader.isOpeningTag) text.DE = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "FR" && xmlReader.isOpeningTag) text.FR = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "PT" && xmlReader.isOpeningTag) text.PT = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "RU" && xmlReader.isOpeningTag) text.RU = System.Convert.ToString(xmlReader.content);
                    if (xmlReader.tagName == "ES" && xmlReader.isOpeningTag) text.ES = System.Convert.ToString(xmlReader.content);
                }
                arrAllADResultText.Add(text);
            }
        }
    }
    /// <summary>
    /// Appends one ADData per AppAdData element in file order, and that order fixes which entry
    /// serves title and which serves result. State and Sound are true only for the exact lowercase
    /// text true; any other content gives false.
    /// </summary>
    public void LoadAdData(string strText)
    {
        TinyXmlReader xmlReader = new TinyXmlReader(strText);
        while (xmlReader.Read())
        {
            if (xmlReader.tagName == "AppAdData" && xmlReader.isOpeningTag)
            {
                ADData tempData = new ADData();
                while (xmlReader.Read("AppAdData"))
                {
                    if (xmlReader.tagName == "Count" && xmlReader.isOpeningTag)
                    {
                        tempData.iADCount = System.Convert.ToInt32(xmlReader.content);
                    }
                    if (xmlReader.tagName == "State" && xmlReader.isOpeningTag)
                    {
                        string strState = System.Convert.ToString(xmlReader.content);
                        if ("true" == strState)
                        {
                            tempData.bState = true;
                        }
                        else
                        {
                            tempData.bState = false;
                        }
                    }
                    if (xmlReader.tagName == "Sound" && xmlReader.isOpeningTag)
					{
						string strSound = System.Convert.ToString(xmlReader.content);
						if("true" == strSound)
						{
							tempData.bSound = true;
						}
						else
						{
							tempData.bSound = false;
						}
					}
					if (xmlReader.tagName == "Link" && xmlReader.isOpeningTag)
					{
						tempData.strLink = System.Convert.ToString(xmlReader.content);	
					}
                }
                arrAllAppAdData.Add(tempData);
            }
        }
    }
    /// <summary>
    /// Stored show count for the title ad. SetAd compares it with the Count from the settings and
    /// increments it on each display.
    /// </summary>
    public int AppADCountTitleState
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("AppADCountTitleState", 0);
        }

        set
        {
            int temp = value;
            if (0 > temp)
                temp = 0;

            EncryptedPlayerPrefs.SetInt("AppADCountTitleState", value);
        }
    }
    public int AppADCountResultState
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("AppADCountResultState", 0);
        }

        set
        {
            int temp = value;
            if (0 > temp)
                temp = 0;
            EncryptedPlayerPrefs.SetInt("AppADCountResultState", value);
        }
    }

    /// <summary>
    /// Resume re-enables this component after GameSetting's DestoryAd runs, and Pause disables it.
    /// </summary>
    void Resume()
    {
        GameSetting.instance.DestoryAd();
        enabled = true;
    }
    void Pause()
    {
        enabled = false;
    }

    /// <summary>
    /// Does nothing until the texture for the current scene's ad is loaded. IsType returns an empty
    /// string for other scenes, and then the title texture is checked, so with that texture loaded
    /// the popup is still created and then told to quit.
    /// </summary>
    void SetAd()
    {
        if (null == ("Result" == IsType() ? GetResultTexture() : GetTitleTexture()))
        {
            return;
        }

        // These GameManager flags reset the stored counts to 0, which restarts the show limit.
        if (GameManager.instance.AppADLoad)
        {
            AppADCountTitleState = 0;
        }

        if (GameManager.instance.AppADResult)
        {
            AppADCountResultState = 0;
        }
		
		ArrayList arrText= new ArrayList();
        // The popup must have a child named TextureAppAD and one child Text_0, Text_1 and so on
        // for each text line, because each FindChild result is used without a null check.
        GameObject objPopUp = PopUpManager.instance.CreatePopUp(POPUP_CATEGORY.APP_AD, this.gameObject);
        GameObject objAppAD = objPopUp.transform.FindChild("TextureAppAD").gameObject;

		if ("Title" == IsType())
		{
			// With a Count of 3 the stored count reads 0, 1 and 2 on the first three displays; on
			// the fourth it reads 3, so the popup is sent Quit.
			if(AppADCountTitleState >= GetADTitleCount() )
            {
                objPopUp.SendMessage("Quit");
            }
			
			AppADCountTitleState++;

			objAppAD.renderer.material.mainTexture = GetTitleTexture();
			arrText = GetADTitleText(Language.CurrentLanguage().ToString());

			for(int i = 0; i < arrText.Count; i++)
			{
				objPopUp.transform.FindChild("Text_" + i).GetComponent<ExText>().SetText(arrText[i].ToString());
			}

		}
		else if ("Result" == IsType())
		{
			if(AppADCountResultState >= GetADResultCount() )
            {
                objPopUp.SendMessage("Quit");
            }
			AppADCountResultState++;

			objAppAD.renderer.material.mainTexture = GetResultTexture();
			arrText = GetADResultText(Language.CurrentLanguage().ToString());
			
			for(int i = 0; i < arrText.Count; i++)
			{
				objPopUp.transform.FindChild("Text_" + i).GetComponent<ExText>().SetText(arrText[i].ToString());
			}
		}
		else
			objPopUp.SendMessage("Quit");
	}
    /// <summary>
    /// Maps the current scene name to an ad slot: Title gives Title; store, ResultHellGate and
    /// Result give Result; any other scene gives an empty string, which SetAd treats as no ad.
    /// </summary>
    public string IsType()
    {
        string strScene = GameSetting.instance.S_CURRENTSCENE;
        string sType = string.Empty;
        switch (strScene)
        {
            case "Title":
                sType = "Title";
                break;
            case "store":
            case "ResultHellGate":
            case "Result":
                sType = "Result";
                break;
        }
        return sType;
    }
}
