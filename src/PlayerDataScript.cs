/*
 * Declares value types whose properties read and write player settings through PlayerPrefs; every
 * getter reads the stored key, so the fields only hold the last value seen. OptionData's getters
 * write a default the first time a key is missing and then read it back, and its numeric setters
 * clamp into range before saving. PlayerData stores the decal purchase flags as a bool array
 * through PlayerPrefsX. PlayerDataScript declares only a constructor and empty Start and Update
 * methods.
 */
using UnityEngine;


public struct PlayerData
{
    public const int MAX_DECAL = 5;
    private float m_fPlayTime;
    private bool[] m_arrDecal;

    /// <summary>
    /// The setter stores the given array as-is, with no length check. When the Decal key is
    /// missing, the getter first stores MAX_DECAL false flags, so a fresh install reads five false
    /// values; afterwards it returns whatever PlayerPrefsX reads back.
    /// </summary>
    public bool[] ArrDecalPurchase
    {
        set
        {
            if(m_arrDecal == null) { m_arrDecal = new bool[MAX_DECAL]; }
            m_arrDecal = value;
            PlayerPrefsX.SetBoolArray("Decal", m_arrDecal);
        }
        get
        {
            if (m_arrDecal == null) { m_arrDecal = new bool[MAX_DECAL]; }
            if(!PlayerPrefs.HasKey("Decal")){
                for(int i=0;i<MAX_DECAL;i++){
                    m_arrDecal[i] = false;
                }
               PlayerPrefsX.SetBoolArray("Decal", m_arrDecal);
            }
            m_arrDecal = PlayerPrefsX.GetBoolArray("Decal");
            return m_arrDecal;
            
            
        }
    }
}

public struct OptionData
{
    public const float MAX_GAME_SENSITIVITY = 9f;
    public const float MAX_SIM_ROTATION = 10f;
    public const float MAX_SIM_HORIZON = 10f;

    public const float FIRST_SIM_ROTATION = 1f;
    public const float FIRST_SIM_HORIZON = 1f;

    private float m_fSimGunRotation;
    private float m_fSimGunHorizon;
    private float m_fGameSensitivity;

    /// <summary>
    /// The setter clamps to 0 through 10, so 12 is stored as 10 and -1 as 0; the first read seeds
    /// FIRST_SIM_ROTATION, which is 1.
    /// </summary>
    public float SimRotation
    {
        set
        {
            m_fSimGunRotation = value;
            if (MAX_SIM_ROTATION < m_fSimGunRotation) { m_fSimGunRotation = MAX_SIM_ROTATION; }
            if (0f > m_fSimGunRotation) { m_fSimGunRotation = 0f; }
            PlayerPrefs.SetFloat("SimRotation", m_fSimGunRotation);
        }
        get
        {
            if (!PlayerPrefs.HasKey("SimRotation"))
            {
                PlayerPrefs.SetFloat("SimRotation", FIRST_SIM_ROTATION);
            }
            m_fSimGunRotation = PlayerPrefs.GetFloat("SimRotation",FIRST_SIM_ROTATION);
            return m_fSimGunRotation;
        }
    }

    /// <summary>
    /// Same clamping and seeding pattern as SimRotation, under its own key and with
    /// FIRST_SIM_HORIZON.
    /// </summary>
    public float SimHorizon
    {
        set
        {
            m_fSimGunHorizon = value;
            if (MAX_SIM_HORIZON < m_fSimGunHorizon) { m_fSimGunHorizon = MAX_SIM_HORIZON; }
            if (0f > m_fSimGunHorizon) { m_fSimGunHorizon = 0f; }
            PlayerPrefs.SetFloat("SimHorizon", m_fSimGunHorizon);
        }
        get
        {
            if (!PlayerPrefs.HasKey("SimHorizon"))
            {
                PlayerPrefs.SetFloat("SimHorizon", FIRST_SIM_HORIZON);
            }
            m_fSimGunHorizon = PlayerPrefs.GetFloat("SimHorizon",FIRST_SIM_HORIZON);
            return m_fSimGunHorizon;
        }
    }

    /// <summary>
    /// The on/off switches are stored as 1 or 0, and only a stored 1 reads as true. SimVibration
    /// seeds 0, so it is off by default; SimShake, GameVibrationReload, GameVibration and
    /// GameHandler seed 1.
    /// </summary>
    public bool SimVibration
    {
        set
        {
            PlayerPrefs.SetInt("SimVibration", (value)?1:0);
        }
        get
        {
            if (!PlayerPrefs.HasKey("SimVibration"))
            {
                PlayerPrefs.SetInt("SimVibration", 0);
            }
            if (PlayerPrefs.GetInt("SimVibration", 0) == 1) { return true; }
            return false; 
        }
    }

    public bool SimShake
    {
        set
        {
            PlayerPrefs.SetInt("SimShake", (value)?1:0);
        }
        get
        {
            if (!PlayerPrefs.HasKey("SimShake"))
            {
                PlayerPrefs.SetInt("SimShake", 1);
            }
            if (PlayerPrefs.GetInt("SimShake", 0) == 1) { return true; }
            return false;
        }
    }

    /// <summary>
    /// Clamped to 1 through 9, unlike the simulator values, which may go down to 0; for example,
    /// 0.5 is stored as 1 and 12 as 9. The first read seeds 4.5.
    /// </summary>
    public float GameSensitivity
    {
        set
        {
            m_fGameSensitivity = value;
            if (MAX_GAME_SENSITIVITY < m_fGameSensitivity) { m_fGameSensitivity = MAX_GAME_SENSITIVITY; }
            if (1f > m_fGameSensitivity) { m_fGameSensitivity = 1f; }
            PlayerPrefs.SetFloat("Sensitivity", m_fGameSensitivity);
        }
        get
        {
            if (!PlayerPrefs.HasKey("Sensitivity"))
            { m_fGameSensitivity = 4.5f; 
                PlayerPrefs.SetFloat("Sensitivity", m_fGameSensitivity);
            }
            m_fGameSensitivity = PlayerPrefs.GetFloat("Sensitivity", 4.5f);
            return m_fGameSensitivity;
        }
    }

    public bool GameVibrationReload
    {
        set
        {
            PlayerPrefs.SetInt("GameVibrationReload", (value) ? 1 : 0);
        }
        get
        {
            if (!PlayerPrefs.HasKey("GameVibrationReload"))
            {
                PlayerPrefs.SetInt("GameVibrationReload", 1);
            }
            if (PlayerPrefs.GetInt("GameVibrationReload", 0) == 1) { return true; }
            return false;
        }
    }

    public bool GameVibration
    {
        set
        {
            PlayerPrefs.SetInt("GameVibration", (value) ? 1 : 0);
        }
        get
        {
            if (!PlayerPrefs.HasKey("GameVibration"))
            {
                PlayerPrefs.SetInt("GameVibration", 1);
            }
            if (PlayerPrefs.GetInt("GameVibration", 0) == 1) { return true; }
            return false;
        }
    }

    public bool GameHandler
    {
        set
        {
            PlayerPrefs.SetInt("GameHandler", (value) ? 1 : 0);
        }
        get
        {
            if (!PlayerPrefs.HasKey("GameHandler"))
            {
                PlayerPrefs.SetInt("GameHandler", 1);
            }
            // The fallback default here is 1, unlike the other switches, but the seeding just
            // above means the key already exists when it is read.
            if (PlayerPrefs.GetInt("GameHandler", 1) == 1) { return true; }
            return false;
        }
    }

}

    /// <summary>
    /// A plain class rather than a MonoBehaviour, so Unity never calls its Start and Update, which
    /// are empty anyway.
    /// </summary>
    public class PlayerDataScript
    {
        public PlayerDataScript() { }

        void Start()
        {
         
        }

        void Update()
        {
            
        }
        
    }
