/*
 * Keeps a per-object gun tint in PlayerPrefs under the object's name plus GunColor. The tint is
 * applied to every child sprite whose name does not contain shadow. Awake loads the saved colour,
 * seeding NONE when no key exists, and SetGunColor both applies and saves a new one.
 */
using UnityEngine;

public class SimGunScript : MonoBehaviour
{
    protected GunData m_dataGun;

    string m_strName;
    string m_strSave;

    void Awake()
    {
        m_strName = name;
        m_strSave = m_strName + "GunColor";

        InitColor();
    }

    void InitColor()
    {
        if (false == PlayerPrefs.HasKey(m_strSave)) 
        { 
            PlayerPrefs.SetInt(m_strSave, (int)GunColor.NONE);   
        }

        int iColor = PlayerPrefs.GetInt(m_strSave);
        GunColor eColor = (GunColor)iColor;

        SetGunColor(eColor);
    }

    Color GetModeColor(GunColor eColor)
    {
        // NONE and any unlisted value give white, while WHITE maps to RGB 40, 86, 255 over 255.
        Color color = Color.white;

        switch (eColor)
        {
            case GunColor.NONE:
                {
                    color = Color.white;
                }
                break;

            case GunColor.RED:
                {
                    color = Color.red;
                }
                break;

            case GunColor.WHITE:
                {
                    color = new Color(40f / 255f, 86f / 255f, 255f / 255f);
                }
                break;

            case GunColor.YELLOW:
                {
                    color = Color.yellow;
                }
                break;
        }
        return color;
    }

    public bool CompareColor(GunColor eColor)
    {
        int iColor = PlayerPrefs.GetInt(m_strSave);
        if (iColor == (int)eColor)
        {
            return true;
        }
        return false;
    }

    public bool SetGunColor(GunColor eColor)
    {
        Sprite[] arrSprites = GetComponentsInChildren<Sprite>();

        foreach (Sprite sprite in arrSprites)
        {
            if (sprite.name.Contains("shadow"))
            {
                continue;
            }
            sprite.SetColor(GetModeColor(eColor));
            sprite.ColorUpdate();
        }

        // Returns true without writing if the saved colour already matched; otherwise it saves the
        // new colour and returns false. The tint is applied in both cases.
        if (CompareColor(eColor))
        {
            return true;
        }

        PlayerPrefs.SetInt(m_strSave, (int)eColor);
        return false;
    }
}
