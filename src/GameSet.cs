/*
 * Holds game-wide constants and a lazily created shared instance whose per-run state Init resets.
 * It clamps zombie x positions and picks boss stages and difficulty hp factors from GameManager's
 * Stage and Set. It also toggles the slow-motion blit item, which halves Time.timeScale while
 * GetInputTime doubles deltaTime so input keeps real-time pace. CanAchievement rules out hellgate
 * mode and the tutorial.
 */
using UnityEngine;

public class GameSet
{
    public const int MAX_ORGANIZATION = 10;
    public const float ZOMBIE_BOMB_DISTANCE = 8.0f;
    public const float ZOMBIE_BOMB_DAMAGE = 500.0f;
    public const float MAX_SIDE = 0.75f;
    public const float ZOMBIEBOSS_DAMAGE_RATE = 0.01f;
    public const int MAX_HELL_COUNT = 20;
    public const float MAX_HELLGATEZOMBIETIME = 3.0f;
    public const int HELLGATE_BOMBCOUNT = 5;
    public const int HELLGATE_BLITTIMECOUNT = 5;
    public const float TIMEHEADSHOTVIEW = 0.5f;
    public const int TUTORIAL_ITEMCOUNT = 1;
    public const int BOSS_STAGE = 10;
    public const int BOSS_GROUP = 5;                    // 보스 등장 그룹
	public const float TIME_CROSS = 0.3f;				// 크로스 사라짐 시간
	public const float MIN_DISTANCE = 1.5f;				// 미니맵 제일 가까운거리
	public const float MAX_DISTANCE = 3;				// 미니맵 제일 먼 거리
    public static GAMEMODE GameMode;
    public Color ZombieChangeColor;
    public float RateZombieColor;
    public bool m_baBossBlit;
    public bool m_baBossGrenade;
    public float m_fBossHpRate;
    public bool m_baAttack;
    public EncryptInt m_eHellScore;
    public float HELLGATE_ADDSPEED = 1.0f;				// 지옥 스테이지 추가 속도
    public float HELLGATE_INPUTMOVE = 1.0f;				// 입력에 대한 움직임 설정
    static public bool AUTOTEST = false;
    private bool m_bBlitItem;		// 블릿 아이템
    /// <summary>
    /// Created on the first read of instance, since GameSet is a plain class rather than a
    /// component.
    /// </summary>
    private static GameSet s_Instance = null;
    public static bool STAGE_TUTORIAL = false;
    
    private float[] MISSIONSTAGE_DIFFICULTY_HP = new float[3]{0,0.1f,0.21f};
    private float[] MISSION_DIFFICULTY_HP = new float[5]{0,0.5f,1.25f,2.375f,4.0625f};
    
    public static GameSet instance
    {
        get
        {
            if (null == s_Instance)
            {
                s_Instance = new GameSet();
            }

            return s_Instance;
        }
    }

    public void Init()
    {
        m_eHellScore = new EncryptInt(0);
        
        m_baBossBlit = false;
        m_baBossGrenade = false;
        m_fBossHpRate = 1.0f;
        m_baAttack = false;
        
        m_bBlitItem = false;
    }
	
	/// <summary>
	/// Keeps x within ±MAX_SIDE, so 1.2 becomes 0.75 and -0.9 becomes -0.75, while y and z are left
	/// unchanged.
	/// </summary>
	public void CheckZombieSide(ref Vector3 vPos)
    {	    
	    if ( GameSet.MAX_SIDE < vPos.x ) {
			vPos.x = GameSet.MAX_SIDE;
		}
	    
	    if ( -GameSet.MAX_SIDE > vPos.x ) {
			vPos.x = -GameSet.MAX_SIDE;
		}
	}
    
    public bool IsBossStage()
	{
		// Every tenth stage is a boss stage: stage 20 gives 20 % 10 = 0 and returns true, while
		// stage 15 returns false.
		if ( 0 != (GameManager.instance.Stage % GameSet.BOSS_STAGE) ) {
			return false;
		}
		return true;
	}
    
    public float DifficultyStageEnergy()
    {
        // Set 1 always gets the first factor; otherwise stage 20 and up gives 0.21, stages 10 to
        // 19 give 0.1, and lower stages get 0.
        if(GameManager.instance.Set == 1)
        {
            return MISSIONSTAGE_DIFFICULTY_HP[0];
        }
        else if(GameManager.instance.Stage >= GameSet.MAX_HELL_COUNT)
        {
            return MISSIONSTAGE_DIFFICULTY_HP[2];
        }
        else if(GameManager.instance.Stage >= GameSet.BOSS_STAGE)
        {
            return MISSIONSTAGE_DIFFICULTY_HP[1];
        }
            
        return MISSIONSTAGE_DIFFICULTY_HP[0];
        
    }
    
    public float DifficultyEnergy()
    {
        int nSet = GameManager.instance.Set;
        // Sets above 3 share one factor, so Set 5 reads index 3, which is 2.375.
        if(nSet >= 3) nSet = 3;
        
        return MISSION_DIFFICULTY_HP[nSet];
    }
    
    
    #region blit_item_time checking

    public void SetBlitTime(bool bItem)
    {
        m_bBlitItem = bItem;
        
        if(m_bBlitItem)
        {
            Time.timeScale = 0.5f;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }
    
    public float GetInputTime()
    {
        if(m_bBlitItem == false) return Time.deltaTime;
        // Blit time halves timeScale, so doubling deltaTime keeps input movement at real-time
        // speed; for example, a scaled 0.01 becomes 0.02.
        return Time.deltaTime * 2.0f;
    }
    
    public bool CanAchievement()
    {
        if(GameMode == GAMEMODE.GAME_HELLGATE) return false;
        if(STAGE_TUTORIAL) return false;
        
        return true;
    }
    
    #endregion
}
