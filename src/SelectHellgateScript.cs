/*
 * Greys out the hellgate difficulty buttons the player cannot earn a trophy on as soon as the
 * object starts. The mode returned by GameSetting.CanTrophyHellGateMode decides how many of the
 * three higher buttons are dimmed. Each dimmed button gets a grey sprite and a faded Text_Enter
 * label.
 */
using UnityEngine;

public class SelectHellgateScript : MonoBehaviour 
{
    /// <summary>
    /// Each string names both a scene object holding the button's Sprite and a child of this object
    /// holding its label.
    /// </summary>
    string HELLGATE_NIGHTMARE = "HellgateNightmareMode";
    string HELLGATE_HELL = "HellgateHellMode";
    string HELLGATE_INFERNO = "HellgateInfernoMode";

    void Start()
    {
        SetObject();
    }

    private void SetObject()
    {
        HELLGATEMODE canTrophy = GameSetting.instance.CanTrophyHellGateMode();
        // HELL dims only Inferno, NIGHTMARE dims Inferno and Hell, and NORMAL dims all three; any
        // other value leaves every button unchanged.
        switch (canTrophy)
        {
            case HELLGATEMODE.HELL:
                {
                    SetHellgateButtonColor(HELLGATE_INFERNO);
                }
                break;
            case HELLGATEMODE.NIGHTMARE:
                {
                    SetHellgateButtonColor(HELLGATE_INFERNO);
                    SetHellgateButtonColor(HELLGATE_HELL);
                }
                break;
            case HELLGATEMODE.NORMAL:
                {
                    SetHellgateButtonColor(HELLGATE_INFERNO);
                    SetHellgateButtonColor(HELLGATE_HELL);
                    SetHellgateButtonColor(HELLGATE_NIGHTMARE);
                }
                break;
        }
    }

    private void SetHellgateButtonColor(string strModeName)
    {
        Sprite spriteHell = GameObject.Find(strModeName).GetComponent<Sprite>();
        GameObject objHell = transform.FindChild(strModeName).gameObject;

        GameObject objHellFont = objHell.transform.FindChild("Text_Enter").gameObject;
        // The label colour is set to grey 100/255 with alpha 100/255 before Refresh is called.
        objHellFont.GetComponent<FontColorScript>().textcolor = new Color(100f / 255f, 100f / 255f, 100f / 255f, 100f / 255f);
        objHellFont.GetComponent<FontColorScript>().Refresh();

        // The sprite becomes 0.4 grey at full opacity, after which SetLeftPixel is called on it.
        Color color = spriteHell.color;
        color.r = 0.4f;
        color.g = 0.4f;
        color.b = 0.4f;
        color.a = 1f;
        spriteHell.SetColor(color);
        spriteHell.SetLeftPixel();
    }
}
