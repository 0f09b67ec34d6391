/*
 * Drives the player's first-person gun: it loads the weapon's stats, applies level upgrades and
 * equipped items, and handles firing, reloading, damage taken and the on-screen HUD. Start caches
 * scene objects and effects, fills m_CurrentdataGun from m_RefdataGun through SetGunAbility, and
 * sets both gauges. Each frame, Update advances the refire and reload timers and calls AutoFire
 * while firing is on. Fire raycasts from the screen centre, damages what it hits and spends one
 * shell through DecreaseShell. Damage lowers fDuration, which serves as the gun's health, and ends
 * the mission at zero. The reload-free and infinite-cartridge flags, read once in Start, change
 * how every shell method behaves.
 */
using UnityEngine;

public class GunScript : CommonGunsScript {
	
	

	
	
	
	private const int THREE_FIRE			= 3;//몇점사로 쏠수 있는가?
	private const int INFINITY_SHELL		= 999;
	protected const int BLOOD_COUNT			= 3;
	private const float DAMAGE_RATE			= 0.5f;
	
	//변수
	
	//총모델
	public GameObject objGun;
	
	//에니메이션소스
	public Animation aniFire;
	
	public string strReady;
	public string strShot;
	public string strReload;
	
	//사운드 
	public AudioClip sndFire;
	public AudioClip sndReload;
	public AudioClip sndEmpty;
	
	public FpsManagerScript m_sFpsManager;
	
	private GameObject m_objZombieManager;
	
	/// <summary>
	/// Screen-centre point set in Start; both Fire and CalculateAngle cast their rays through it,
	/// so the crosshair is always the middle of the screen.
	/// </summary>
	private Vector3 m_vPos;

	//발사모드	
	private FireRateMode m_eFireMode;

	
	
	//변수
	//총의 인터벌 겁니다 ㅡㅡㅋ
	
	protected float m_fTimeReFire;	
	
	/// <summary>
	/// Separate timer for the fire sound, so AutoFire can play the sound less often than it fires
	/// rounds.
	/// </summary>
	private float m_fTimeReFireSound;
	
	private float m_fTime;
	
	private bool m_bFire;
	
	private int m_iFireCount;
	
	
	/// <summary>
	/// Rounds in the magazine. In reload-free mode it starts at the whole total, and Empty is never
	/// triggered from it.
	/// </summary>
	protected int m_iShellCount;
	/// <summary>
	/// Reserve rounds. ChangeTotalShell leaves it untouched when the infinite-cartridge or all-free
	/// flag is set.
	/// </summary>
	protected int m_iShellTotalCount;
	/// <summary>
	/// Full health, fixed in SetGunAbility as the floored duration; SetGauge, UpHp and EndGame all
	/// measure against it.
	/// </summary>
	private float m_fTotalHp;
	
	/// <summary>
	/// m_RefdataGun is read only as the base for level formulas; every change lands in
	/// m_CurrentdataGun, so recomputing from the base never compounds earlier changes.
	/// </summary>
	private GunData m_RefdataGun;
	protected GunData m_CurrentdataGun;
	
	
	protected TextMesh m_txtShellCount;
	private TextMesh m_txtShellTotalCount;
	private TextMesh m_txtCurrentHp;
	private TextMesh m_txtTotalHp;
	
	/// <summary>
	/// Indexed by casting a DAMAGE_DIR value, so the order in which Start fills this array must
	/// match that enum.
	/// </summary>
	private GameObject[] m_objDamage = new GameObject[7];
	private	BloodScript[] m_sDamage = new BloodScript[7];	

	/// <summary>
	/// Shots fired and shots that struck a tagged target; EndGame divides the second by the first
	/// for accuracy.
	/// </summary>
	protected float m_fTotalFire;
	protected float m_fAccuracyFire;
	
	
	/// <summary>
	/// Seconds of input time the reload takes before Update hands off to CreateShell.
	/// </summary>
	public float m_fReloadTime;
	private float m_fRTime;
	private bool m_bReload;
	
	
	private GameObject m_objHpGage;
	private GameObject m_objGunGage;
	/// <summary>
	/// Full-size X scales read in Start; the gauges are drawn as fractions of these.
	/// </summary>
	private float m_fGaugeSize;
	private float m_fGunGaugeSize;
	
	
	private int m_iLevel;
	private float m_fUpGradeTime;
	private bool m_bUpGrage;
	
	private Color baseColor;

	protected BERSERK_MODE m_eBerserk = BERSERK_MODE.BerserkNon;
	private GameObject m_objTargetHeadBlood;
	private GameObject[] m_objTargetBlood = new GameObject[BLOOD_COUNT];
	private int m_iBloodCount;
	protected GameObject m_objTargetEffect;
	protected GameObject m_aniTargetEffect;

	private ExText m_txtGunLevel;
	private bool m_bDead;

	
	/// <summary>
	/// Makes the danger indicator fire only once, the first time health falls to m_fDangerDuration.
	/// </summary>
	private bool m_bDangerDuration = true;
	private bool m_bDamageEffect;
	/// <summary>
	/// Multiplier on incoming damage; 1 normally, taken from the berserk defense table while
	/// berserk is on.
	/// </summary>
	private float m_fDamageDefense = 1;
	
	protected bool m_bReloadFree;
	
	/// <summary>
	/// Both flags come from equipped items in Start. When both are set, m_bAllFree skips all shell
	/// bookkeeping and the shell text objects are never looked up.
	/// </summary>
	private bool m_bInfinityCartridge;
	
	private bool m_bAllFree;

	private float m_fDangerDuration;
	
	// Use this for initialization
	public override void Start () {
		
		m_vPos = new Vector3(Screen.width / 2 ,   Screen.height / 2 , 0);
		
		objGun.animation.Play(strShot);
		
		m_fTimeReFire = 0;
		m_fTimeReFireSound = 0;
		m_fDamageDefense = 1;
		m_bFire = false;
		m_bAllFree = false;
		
		
		// Item flags must be read before the HUD lookups below, since they decide which text
		// objects exist.
		SItem skill = GameManager.instance.ItemData[(int)ITEM.ITEM_RELOADFREE];
		
		m_bReloadFree = skill.Equip;
		
		skill = GameManager.instance.ItemData[(int)ITEM.ITEM_INFINITYCARTRIDGE];
		m_bInfinityCartridge = skill.Equip;
		
		if(m_bReloadFree && m_bInfinityCartridge){
			m_bAllFree = true;	
		}
		
		
		
		m_objHpGage = GameObject.Find("guage").gameObject;
			
		m_fGaugeSize = m_objHpGage.transform.localScale.x;
		
		m_objGunGage = GameObject.Find("Weaponguage").gameObject;
		 
		m_fGunGaugeSize = m_objGunGage.transform.localScale.x;
		
		// In all-free mode m_txtShellCount stays null, and the total text is looked up only when
		// neither item is equipped; later code checks these fields for null before writing to
		// them.
		if(!m_bAllFree){
			m_txtShellCount = GameObject.Find("txtShell").GetComponent<TextMesh>();
			if(!m_bInfinityCartridge && !m_bReloadFree){
				m_txtShellTotalCount = GameObject.Find("txtTotalShell").GetComponent<TextMesh>();
			}
		}
		
		m_txtCurrentHp = GameObject.Find("txtCurrentHp").GetComponent<TextMesh>();
		m_txtTotalHp = GameObject.Find("txtTotalHp").GetComponent<TextMesh>();
		m_txtGunLevel = GameObject.Find("txtNumWeaponLv").GetComponent<ExText>();
						
		
		// Pooled hit effects are made once here and placed at (0, 1000) until a hit moves them;
		// BloodEffect cycles through them.
		GameObject objEffect = (GameObject)Resources.Load("Game/ZombieDamage1");
		
		for(int i = 0; i < BLOOD_COUNT; i++){
			
			m_objTargetBlood[i] = (GameObject)Instantiate(objEffect);
			m_objTargetBlood[i].transform.position = new Vector3(0,1000);
		}
	
		m_iBloodCount = 0;
		
		
		objEffect = (GameObject)Resources.Load("Game/ZombieDamageHeadShot");
		m_objTargetHeadBlood = (GameObject)Instantiate(objEffect);
		m_objTargetHeadBlood.transform.position = new Vector3(0,1000);
		
		
		objEffect = (GameObject)Resources.Load("Game/ZombieDamage2");
		
		m_objTargetEffect = (GameObject)Instantiate(objEffect);
		m_objTargetEffect.transform.position = new Vector3(0,1000);
		m_aniTargetEffect = m_objTargetEffect.transform.GetChild(0).gameObject;


		//총에대한 데이터를 가져옵니다.
		
		m_RefdataGun = GunManager.instance.GetGunData(string.Empty);
		// Two separate calls: the code keeps the first as the unchanged base and writes only to
		// the second.
		m_CurrentdataGun = GunManager.instance.GetGunData(string.Empty);
		
		
		m_RefdataGun.LoadKill();		
		m_CurrentdataGun.LoadKill();
		
		
		//레벨을 가져옵니다.
		ChangeLevel(m_CurrentdataGun.Level);
		
		
		//게임메니져에 있는 값을 갖다가 세팅합니다.
		SetGunAbility(m_iLevel);
	
		
		
		//실드 이펙트들
		
		m_objDamage[0] = GameObject.Find("Blood").gameObject;
		m_objDamage[1] = GameObject.Find("Blood_left").gameObject;
		m_objDamage[2] = GameObject.Find("Blood_right").gameObject;
		m_objDamage[3] = GameObject.Find("Blood_down").gameObject;
		m_objDamage[4] = GameObject.Find("Blood_up").gameObject;
		m_objDamage[5] = GameObject.Find("Blood_bat").gameObject;	
		m_objDamage[6] = GameObject.Find("Blood_dog").gameObject;
	
		//실드 이펙트들
		
		for(int i = 0; i < m_objDamage.Length; i++)
			m_sDamage[i] = m_objDamage[i].GetComponent<BloodScript>();
	
	
		// The FPS manager is taken from the parent, so the gun must sit under that object in the
		// hierarchy.
		m_sFpsManager = transform.parent.GetComponent<FpsManagerScript>();
		m_objZombieManager = GameObject.Find("ZombieManager").gameObject;
		
		
		
	
		SetGauge();
		
		SetGunGauge();
		
		m_bUpGrage = false;
		m_bDead = false;
		m_bDamageEffect = false;
		
		
		m_fTotalFire = 0;
		m_fAccuracyFire = 0;
		
		DefaultAnimation();
	}

	public override void DefaultAnimation(){
		
		objGun.animation.Stop();
		objGun.animation.Play(strReady);	
		
	}
	
	private void ChangeLevel(int iLevel){
		m_iLevel = iLevel;
		// Shows the localized weapon label followed by the level, for example Lv.3.
		m_txtGunLevel.SetText(Language.Get("ingame_weapon") + " Lv." + m_iLevel.ToString());
	}
	
	/// <summary>
	/// Maps the reference gun's name to a texture path, falling back to FPS_01 for unlisted names,
	/// and adds "_B" for the berserk variant. Several guns share a texture.
	/// </summary>
	public string GetGunBerserkTextureName(bool bOn){
		string strName = "Textures/Gun/FPS_01";
		
		switch(m_RefdataGun.strName){
		case "G18": 
			strName = "Textures/Gun/FPS_03";	
			break;
		case "P-90":
			strName = "Textures/Gun/FPS_08";	
			break;
		case "AK-47":
			strName = "Textures/Gun/FPS_01";	
			break;		
		case "M16A4":
			strName = "Textures/Gun/FPS_05";	
			break;
		case "M14 EBR":
			strName = "Textures/Gun/FPS_05";	
			break;
		case "Steyr AUG":
			strName = "Textures/Gun/FPS_02";	
			break;
		case "M1911":
			strName = "Textures/Gun/FPS_06";	
			break;
		case "BAR":
			strName = "Textures/Gun/FPS_02";	
			break;
		case "G3A4":
			strName = "Textures/Gun/FPS_04";	
			break;
		case "Mini-UZI":
			strName = "Textures/Gun/FPS_07";	
			break;
		case "RPD":
			strName = "Textures/Gun/FPS_09";	
			break;
		case "AK-74":
			strName = "Textures/Gun/FPS_01";	
			break;
		case "M4A1":
			strName = "Textures/Gun/FPS_07";	
			break;
		case "M16A4 M320":
			strName = "Textures/Gun/FPS_06";	
			break;
		case "SCAR-H Foregrip":
			strName = "Textures/Gun/FPS_09";	
			break;
		case "Desert Eagle":
			strName = "Textures/Gun/FPS_03";	
			break;
		case "G36C":
			strName = "Textures/Gun/FPS_04";	
			break;
		case "MP5":
			strName = "Textures/Gun/FPS_08";	
			break;
		case "Thompson":
			strName = "Textures/Gun/FPS_10";	
			break;
		case "AN-94":
			strName = "Textures/Gun/FPS_10";	
			break;
		case "M1014":
			strName = "Textures/Gun/FPS_11";	
			break;
		case "M870":
			strName = "Textures/Gun/FPS_12";	
			break;
		case "SPAS-12":
			strName = "Textures/Gun/FPS_12";	
			break;
		case "F2000":
			strName = "Textures/Gun/FPS_13";	
			break;
		case "SA-58P":
			strName = "Textures/Gun/FPS_16";	
			break;
		case "STG-44":
			strName = "Textures/Gun/FPS_16";	
			break;
		case "L85A2":
			strName = "Textures/Gun/FPS_14";	
			break;
		case "TAR-21":
			strName = "Textures/Gun/FPS_17";	
			break;
		case "MK16 CQC":
			strName = "Textures/Gun/FPS_15";	
			break;
		case "XM8":
			strName = "Textures/Gun/FPS_14";	
			break;
		case "FN FAL":
			strName = "Textures/Gun/FPS_13";	
			break;
		case "Vector":
			strName = "Textures/Gun/FPS_17";	
			break;
		case "M240":
			strName = "Textures/Gun/FPS_15";	
			break;
		}		
		if(bOn){
			strName += "_B";
		}		
		return strName;
	}
	
	/// <summary>
	/// Sets defense and skins for the mode, rebuilds damage and speed from the base, then applies
	/// the berserk bonuses. Because SetBersekGun resets both values first, switching modes
	/// repeatedly does not stack the bonuses.
	/// </summary>
	public void SetBerserk(BERSERK_MODE eBerserk, float fDamage, float fRate){
	
		m_eBerserk = eBerserk;
		switch(eBerserk){
			case BERSERK_MODE.BerserkNon:
				m_fDamageDefense = 1;
				objGun.renderer.material.mainTexture = (Texture2D)Resources.Load(GetGunBerserkTextureName(false));
				aniFire.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Gun/Fire_01");
			break;
			
			case BERSERK_MODE.BerserkOne:
				m_fDamageDefense = GameSetting.instance.BERSERK_DEFENSE[0];
				objGun.renderer.material.mainTexture = (Texture2D)Resources.Load(GetGunBerserkTextureName(true));
				aniFire.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Gun/Fire_Berserk");
			break;
			
			case BERSERK_MODE.BerserkTwo:
				m_fDamageDefense = GameSetting.instance.BERSERK_DEFENSE[1];
				objGun.renderer.material.mainTexture = (Texture2D)Resources.Load(GetGunBerserkTextureName(true));
				aniFire.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Gun/Fire_Berserk");
			break;
			
			case BERSERK_MODE.BerserkThree:
				m_fDamageDefense = GameSetting.instance.BERSERK_DEFENSE[2];
				objGun.renderer.material.mainTexture = (Texture2D)Resources.Load(GetGunBerserkTextureName(true));
				aniFire.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Gun/Fire_Berserk");
			break;	
		}
		
		
		SetBersekGun(m_iLevel);
		
		// Example: fDamage 0.5 turns 20 damage into 30; fRate 0.2 turns a 0.1 s interval into 0.08
		// s, firing faster.
		m_CurrentdataGun.fDamage *= 1 + fDamage;
		m_CurrentdataGun.Speed *= 1 - fRate;
		
		
		
	}
	
	/// <summary>
	/// Like SetGun but only resets damage and speed, so current health, magazine size and reserve
	/// carry over while berserk changes.
	/// </summary>
	private void SetBersekGun(int iLevel){
		
		
		//현재 gun의 데이터를 가져와서 거기를 수정합니다.
		
		
		
		m_CurrentdataGun.fDamage = m_RefdataGun.fDamage + m_RefdataGun.fUpgradeDamage * iLevel;
		m_CurrentdataGun.Speed = m_RefdataGun.Speed - iLevel * m_RefdataGun.fUpgradeShootingSpeed;
		
		
		
		//스킬 적용 부분
		
		
		//총기 데미지 증가
		SItem skill = GameManager.instance.ItemData[(int)ITEM.ITEM_GUNDAMAGEUP];
		skill = GameManager.instance.GetLevelUpItem(skill);

		if(skill.Equip)
		{
			m_CurrentdataGun.fDamage *= 1f + skill.fRate;
		}

		//스킬에 있는 총기 공속증가
		skill = GameManager.instance.ItemData[(int)ITEM.ITEM_RATEOFFIRE];
		skill = GameManager.instance.GetLevelUpItem(skill);
		
		if(skill.Equip)
		{
			
			m_CurrentdataGun.Speed *= 1 - skill.fRate;	
		}		
	}
	
	/// <summary>
	/// Rebuilds every stat from the base plus level upgrades, then applies item skills. Example:
	/// base damage 10, upgrade 2, level 3 gives 16, and a damage item with fRate 0.25 makes it 20.
	/// Speed is the interval between shots, so upgrades subtract from it and the rate item scales
	/// it down.
	/// </summary>
	private void SetGun(int iLevel){
		
		
		//현재 gun의 데이터를 가져와서 거기를 수정합니다.
		
		
		m_CurrentdataGun.fDamage = m_RefdataGun.fDamage + m_RefdataGun.fUpgradeDamage * iLevel;
		m_CurrentdataGun.iBullet = m_RefdataGun.iBullet + m_RefdataGun.iUpgradeBullet * iLevel;
		m_CurrentdataGun.Speed = m_RefdataGun.Speed - iLevel * m_RefdataGun.fUpgradeShootingSpeed;
		m_CurrentdataGun.fDuration = m_RefdataGun.fDuration + iLevel * m_RefdataGun.fUpgradeDuration;
		m_CurrentdataGun.iTotalBullet = m_RefdataGun.iTotalBullet + iLevel * m_RefdataGun.iUpgradeTotalBullet;
		
		
		
		//스킬 적용 부분
		
		
		//총기 데미지 증가
		SItem skill = GameManager.instance.ItemData[(int)ITEM.ITEM_GUNDAMAGEUP];
		skill = GameManager.instance.GetLevelUpItem(skill);

		if(skill.Equip)
		{
			m_CurrentdataGun.fDamage *= 1f + skill.fRate;
		}

	

		//체력증가
		skill = GameManager.instance.ItemData[(int)ITEM.ITEM_HEALTHUP];
		skill = GameManager.instance.GetLevelUpItem(skill);

		if(skill.Equip)
		{
			m_CurrentdataGun.fDuration *= 1f + skill.fRate;
		}

		//스킬에 있는 총기 공속증가
		skill = GameManager.instance.ItemData[(int)ITEM.ITEM_RATEOFFIRE];
		skill = GameManager.instance.GetLevelUpItem(skill);
		
		if(skill.Equip)
		{
			
			m_CurrentdataGun.Speed *= 1 - skill.fRate;	
		}
		
			
	}
		
	/// <summary>
	/// Order matters: stats first, then the player-level health bonus, then shells, the danger
	/// threshold and the health totals, all of which read the updated stats.
	/// </summary>
	private void SetGunAbility(int iLevel){
		
			
		
		SetGun(iLevel);
		
		
		
		Level level = GameManager.instance.GetLevel(GameManager.instance.UserExp);
										
		// 특화 추가
		m_CurrentdataGun.fDuration += m_CurrentdataGun.fDuration * (level.fPlusHealth / 100f);
										
		if(!m_bAllFree){
			if(m_bReloadFree){
				// Reload-free mode loads the full total into the magazine, because Reload will
				// never refill it.
				m_iShellCount = m_CurrentdataGun.iTotalBullet;
			}
			else{			
				m_iShellCount = m_CurrentdataGun.iBullet;
			}		
			
			m_txtShellCount.text = m_iShellCount.ToString();
		}
		
		
		// The danger indicator fires when health falls to half of its starting value.
		m_fDangerDuration = m_CurrentdataGun.fDuration * 0.5f;
		m_bDangerDuration = true;
			
		ChangeTotalShell(m_CurrentdataGun.iTotalBullet);		
		
		
		
		m_fTotalHp = Mathf.Floor(m_CurrentdataGun.fDuration);
		
		m_txtCurrentHp.text = m_fTotalHp.ToString();		
		m_txtTotalHp.text = m_fTotalHp.ToString();
		
		SetGauge();
		
	}
	
	
	/// <summary>
	/// Refills the magazine and resets the reserve to the full total, with the reload sound but no
	/// reload delay.
	/// </summary>
	private void HellRefresh(){
		
		m_iShellCount = m_CurrentdataGun.iBullet;

		if(m_txtShellCount)
			m_txtShellCount.text = m_CurrentdataGun.iBullet.ToString();
		
		ChangeTotalShell(m_CurrentdataGun.iTotalBullet);
		
		
		
		audio.clip = sndReload;
		audio.Play();	
	}
	
	
	/// <summary>
	/// Sets the reserve and its text; it has no effect at all when the all-free or
	/// infinite-cartridge flag is set.
	/// </summary>
	protected void ChangeTotalShell(int iShell){
		
		if(m_bAllFree){
			return;	
		}
		
		
		if(m_bInfinityCartridge){
			return;	
		}
		
		m_iShellTotalCount = iShell;
	
		if(m_txtShellTotalCount){
			m_txtShellTotalCount.text = m_iShellTotalCount.ToString();		
		}
	}
	
	
	
	private void IncreseKill(){
	
		// Only the kill count changes here; SetGunGauge then redraws progress toward the next
		// level.
		int iKill = m_CurrentdataGun.TotalKill+1;

		m_CurrentdataGun.TotalKill = iKill;
		
		
		SetGunGauge();
	
	}
	
	// Sent by the health pickup (ItemScript) and the I key: health goes back to full.
	private void UpHp(){
		m_CurrentdataGun.fDuration = m_fTotalHp;
		SetGauge();
	}
	
	/// <summary>
	/// Bats and small zombies show their own overlay whatever the direction; every other group uses
	/// the overlay for the computed side.
	/// </summary>
	private void DamageEffect(DAMAGE_DIR eDir ,ZOMBIEGROUP eZombie){
		
		if(eZombie == ZOMBIEGROUP.ZOMBIE_BAT){
			m_sDamage[(int)DAMAGE_DIR.DIR_BAT].EffDamage();
		}
		else if(eZombie == ZOMBIEGROUP.ZOMBIE_SMALL){
			m_sDamage[(int)DAMAGE_DIR.DIR_DOG].EffDamage();	
		}
		else{		
			m_sDamage[(int)eDir].EffDamage();
		}
		
		m_bDamageEffect = true;
		
	}
	
	public override void SetEffectDamage(bool bEffect){
		
		m_bDamageEffect = bEffect;
	}
	
	/// <summary>
	/// Finds the point on the centre ray at the attacker's distance and compares the world X and Y
	/// of the offset. X is tested first, so an offset of (0.6, 0.9) counts as right, not up; within
	/// ±0.55 X and ±0.7 Y it is front.
	/// </summary>
	private DAMAGE_DIR CalculateAngle(Vector3 vPos){
		
		RaycastHit hit;
		
		
		Ray ray = Camera.main.ScreenPointToRay (m_vPos);
		
		float fDistance = Vector3.Distance(transform.position, vPos);
			
		Vector3 vMiddle = ray.GetPoint(fDistance);
		
		Vector3 vDir = vPos - vMiddle;
		
		
		DAMAGE_DIR eDir = DAMAGE_DIR.DIR_FRONT;
		
		
		if(0.55f < vDir.x)
			eDir = DAMAGE_DIR.DIR_RIGHT;
		
		else if(-0.55f > vDir.x)
			eDir = DAMAGE_DIR.DIR_LEFT;
		
		else if(0.7f < vDir.y)
			eDir = DAMAGE_DIR.DIR_UP;
		
		else if(-0.7f > vDir.y)
			eDir = DAMAGE_DIR.DIR_DOWN;
		
				
		return eDir;
	}
	
	
	
	
		
	/// <summary>
	/// Order: the hit effect, defense scaling, health loss, a one-time danger check, then death
	/// handling. m_bDead guards further calls, since disabling the component does not stop other
	/// scripts calling this public method.
	/// </summary>
	public override void Damage(float fDamage, Vector3 vPos, ZOMBIEGROUP eZombie){
				
		if(m_bDead)
			return;		
		
		
		DAMAGE_DIR eDir = CalculateAngle(vPos);

		DamageEffect(eDir , eZombie);
		
		fDamage *= m_fDamageDefense;
		
		m_CurrentdataGun.fDuration -= fDamage;
		
		if(m_bDangerDuration){
			if(m_fDangerDuration >= m_CurrentdataGun.fDuration){
				m_sFpsManager.IndicateBomb(true);
				m_bDangerDuration = false;
			}
		}
		
		

		if(m_CurrentdataGun.fDuration <= 0)
		{
			m_CurrentdataGun.fDuration = 0;
			m_sFpsManager.SendMessage("MissionFail");
			m_objZombieManager.SendMessage("MissionFailed");
			// Firing is stopped and this component disabled so Update no longer fires or reloads
			// after the mission fails.
			EndFire();

			GunScript gunscri = GetComponent("GunScript") as GunScript;
			gunscri.enabled = false;

			m_bDead = true;
		}
		
		SetGauge();
	}
	
	
	/// <summary>
	/// Fills the weapon gauge with progress between the current and next level kill thresholds.
	/// Example: thresholds 50 and 80 with 65 kills gives 15 of 30, a half gauge. A span of zero or
	/// less is replaced by the progress so the gauge reads full, and the scale is capped at full
	/// size.
	/// </summary>
	private void SetGunGauge(){
		
		
		int iLevelKill = m_CurrentdataGun.GetLevelKill(m_iLevel - 1);
		int iNextLevelKill = m_CurrentdataGun.GetLevelKill(m_iLevel);
		
		int iKillSpan = iNextLevelKill - iLevelKill;
				
		
		int iGunTotalKill = m_CurrentdataGun.TotalKill - iLevelKill;
		
		if(0 >= iKillSpan){
			iKillSpan = iGunTotalKill;
		}
				
		float fGauge = ((float)iGunTotalKill) / ((float)iKillSpan);
		
		
		
		Vector3 vScale = m_objGunGage.transform.localScale;
		vScale.x = m_fGunGaugeSize * fGauge;
		
		if(m_fGunGaugeSize < vScale.x){
			vScale.x = m_fGunGaugeSize;
		}
		
		m_objGunGage.transform.localScale = vScale;
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Writes floored health to the text and scales the bar by current over total; 75 of 150 gives
	/// half width. The same ratio is also published to GameSet for other scripts.
	/// </summary>
	protected void SetGauge(){
		
		m_txtCurrentHp.text = Mathf.Floor(m_CurrentdataGun.fDuration).ToString();
		
		float fCurrent = m_CurrentdataGun.fDuration / m_fTotalHp;
		
		
		GameSet.instance.m_fBossHpRate = fCurrent;
		
		Vector3 vScale = m_objHpGage.transform.localScale;
		vScale.x = m_fGaugeSize * fCurrent;
		
		m_objHpGage.transform.localScale = vScale;
	}

	
	/// <summary>
	/// While the upgrade flash runs, remaining time divided by 4, times 10, mod 1 drives red and
	/// blue. With 1.0 s left that is 2.5 mod 1, so 0.5; the channels sweep once every 0.4 s until
	/// the colour is restored.
	/// </summary>
	private void UpdateUpgrade(){
		
		if(m_bUpGrage){
			if(m_fUpGradeTime < m_fTime){
				
				m_bUpGrage = false;
				
				
				objGun.renderer.material.color = baseColor;	
			}
			else{
				
				float fY = (m_fUpGradeTime - m_fTime);
				
				fY /= 4;
				
				Color sC = objGun.renderer.material.color;;
				float fFlash = fY*10;
				fFlash %= 1;
				
				sC.r = fFlash;
				sC.b = fFlash;
				
				
				objGun.renderer.material.color = sC;
				
			}
			
	
		}
	}
		
	// Update is called once per frame
	public override void Update () {
		
		// All timers use GameSet's input time rather than Unity's frame time, so they follow
		// whatever timing GameSet supplies.
		float fInput = GameSet.instance.GetInputTime();
		
		m_fTime += fInput;
		
		if(m_bReload){
		
			m_fRTime += fInput;
		
			// The shells only move once the timer passes m_fReloadTime; Reload just starts this
			// timer.
			if(m_fReloadTime < m_fRTime){
				
				CreateShell();
				m_bReload = false;
			}		
		}
		
		
		// Both fire timers keep growing while idle, so the first shot after a pause or reload goes
		// off at once.
		m_fTimeReFire += fInput;
		m_fTimeReFireSound += fInput;
		
		
		
		if(m_bFire){
			
			AutoFire();
		}
		
	}
	
	
	
	
	/// <summary>
	/// Refuses to start when already reloading, in reload-free mode, or with an empty reserve
	/// without infinite cartridges.
	/// </summary>
	public override void Reload(){
		
		
		if(m_bReload){
			return;
		}
		

		if(m_bReloadFree){			
			return;
		}
		
		
		if(!m_bInfinityCartridge && 0 >= m_iShellTotalCount){
			
			return;
		}
		
		audio.clip = sndReload;
		audio.Play();
			
		objGun.animation.Play(strReload);
		
		m_fRTime = 0;
		m_bReload = true;
	
	}

	
	
	private void CreateShell(){
		
		// In all-free mode the shell counts are never used, and m_txtShellCount is null.
		if(m_bAllFree){
			return;	
		}
		
			
		
		if(!m_bInfinityCartridge){
			int iReserve = m_iShellTotalCount;
		
		
			// Shortfall is the rounds needed to refill the magazine; a negative remainder means
			// the reserve could not cover it, so the magazine gets only what was left. Example:
			// iBullet 30, 10 in the magazine, 15 in reserve gives iReserve -5, magazine 25, reserve 0.
			int iShortfall = m_CurrentdataGun.iBullet - m_iShellCount;
		
			iReserve = iReserve - iShortfall;
		
			m_iShellCount = m_CurrentdataGun.iBullet;
		
			if (0 > iReserve){				
				m_iShellCount += iReserve;
				iReserve = 0;
			}
			
			
			ChangeTotalShell(iReserve);
		}		
		else{
			// Infinite cartridges refill the magazine without touching the reserve.
			m_iShellCount = m_CurrentdataGun.iBullet;
		}
		
		
		m_txtShellCount.text = m_iShellCount.ToString();
		

	}

	
	
	/// <summary>
	/// Decrements and redraws the magazine. In reload-free mode an empty magazine plays no empty
	/// sound and requests no reload, because none is possible.
	/// </summary>
	protected void DecreaseShell(){
		
		m_iShellCount --;	
		if(m_txtShellCount){
			m_txtShellCount.text =  m_iShellCount.ToString();
		}
		
		
		
			
		if(!m_bReloadFree){	
			
			if(0 >= m_iShellCount){
				Empty();
			}
		}
	}

	
	/// <summary>
	/// Ignored while already firing. On an empty magazine it plays the empty cue but leaves m_bFire
	/// set, so AutoFire resumes once a reload finishes.
	/// </summary>
	public override void StartFire(FireRateMode eFireMode){
			
			
		if(m_bFire)
			return;	
			
		m_eFireMode = eFireMode;
		m_iFireCount = 0;
		m_bFire = true;
		if(!m_bAllFree)
		if(0 >= m_iShellCount && !m_bReload){
			Empty();
			//앰티니까 
			return;
		}
	} 
	
	
	/// <summary>
	/// Plays the empty click and asks the FPS manager, by message, to start a reload.
	/// </summary>
	private void Empty(){
		
		//앰티니까 
		
		
	
		
		audio.clip = sndEmpty;
		audio.Play();
		
		
		m_sFpsManager.SendMessage("EmptyReload");
	}
	
	
	
	/// <summary>
	/// Writes accuracy and damage taken into the result data. Damage taken is 1 minus floored
	/// health over floored total: 60.7 of 150 gives 60/150, so 0.6. The ratio is capped at 1 so
	/// healing above the total cannot make the result negative.
	/// </summary>
	private void EndGame(){
		
		
		EndFire();
		float fAccuracy = 0;
		
		// Without any hits accuracy is 0, which also avoids dividing by zero when nothing was
		// fired.
		if(m_fAccuracyFire == 0){
		
			fAccuracy = 0;	
		}
		else{
			fAccuracy = m_fAccuracyFire / m_fTotalFire;			
		}
		
		ZombieManagerScript.ResultGameData.m_fAccuracy = fAccuracy;
		float fTimeValue = m_RefdataGun.fDuration + m_iLevel * m_RefdataGun.fUpgradeDuration;
		
		if(0 >= m_CurrentdataGun.fDuration){
			ZombieManagerScript.ResultGameData.m_fDamageTaken = 1;
		}
		else{
			float fRate = Mathf.Floor(m_CurrentdataGun.fDuration) / Mathf.Floor(m_fTotalHp);
			
			if(fRate > 1){
				fRate = 1;
			}
			
			
			ZombieManagerScript.ResultGameData.m_fDamageTaken = 1 -fRate;
			
		}		
	}
	
	public override void EndFire(){	
		m_bFire = false;	
	}
	
	/// <summary>
	/// The sound and the shot share the same shell and reload checks but keep separate timers. The
	/// sound also needs more than 0.11 s since it last played, so very fast guns do not restart the
	/// clip on every shot.
	/// </summary>
	private void AutoFire(){
		
		if(m_CurrentdataGun.Speed < m_fTimeReFireSound){
			
			if(!m_bAllFree){
				if(0 >= m_iShellCount)
					return;	
			}
			
			if(m_bReload){
				return;	
			}
			
			
			if(0.11f < m_fTimeReFireSound){
			
				FireSound();
				
			
				m_fTimeReFireSound = 0;
			}
		}
		
		if( m_CurrentdataGun.Speed < m_fTimeReFire){
			
			
			
			
			if(!m_bAllFree){
				if(0 >= m_iShellCount)
					return;	
			}
			
			if(m_bReload){
				return;	
			}
			
			Fire();
			
	
		}
	
	}
	
	/// <summary>
	/// Head shots reuse one effect. Body hits cycle the pool of BLOOD_COUNT splashes, so the fourth
	/// hit moves the first splash again.
	/// </summary>
	public virtual void BloodEffect(Vector3 vPos, bool bHead){
	
		if(bHead){
	
			m_objTargetHeadBlood.transform.position = vPos;
			m_objTargetHeadBlood.animation.Play("BloodDamageHeadShot");
		
			return;
		}
		
		m_objTargetBlood[m_iBloodCount].transform.position = vPos;
		m_objTargetBlood[m_iBloodCount].animation.Play("BloodDamage1");
		
		++m_iBloodCount;
		
		if(BLOOD_COUNT <= m_iBloodCount){
			m_iBloodCount = 0;
		}
	}
	
	
	
	
	private void FireSound(){
		
		
		audio.clip = sndFire;
		audio.Play();
	}
		
		
	/// <summary>
	/// Resets the refire timer, plays the muzzle flash and crosshair, counts the shot, then
	/// raycasts from the screen centre. Each tagged target counts toward accuracy, and any surface
	/// hit, tagged or not, moves the impact effect.
	/// </summary>
	protected virtual void Fire(){
	
		m_fTimeReFire = 0;
		
		aniFire.Play("Fire_01");
	
	
		
		
		
		
		m_sFpsManager.CrossHairFire();
	
		m_fTotalFire++;


		RaycastHit hit;
		
		Ray ray = Camera.main.ScreenPointToRay (m_vPos);
		if (Physics.Raycast (ray, out hit)){
			
			GameObject hitObject = hit.collider.gameObject;
			
			if(hitObject.CompareTag ("Enemy")){
			
				// Blood shows only when the zombie's Damage returns true; a Bubble hit below deals
				// the same damage without blood.
				ZombieScript sZombie = hitObject.GetComponent<ZombieScript>();				
				sZombie.SetHeadShot(false);
		
		
		
				
				
				
				if(sZombie.Damage(m_CurrentdataGun.fDamage)){
					
					//좀비가 피격됐을때 
					BloodEffect(hit.point, false);
				}
								
				m_fAccuracyFire++;
			}
			else if(hitObject.CompareTag ("Bubble")){
			
				ZombieScript sZombie = hitObject.GetComponent<ZombieScript>();				
				sZombie.SetHeadShot(false);
		
				sZombie.Damage(m_CurrentdataGun.fDamage);
								
				m_fAccuracyFire++;
			}
			else if(hitObject.CompareTag("Weapon"))
			{
				hitObject.SendMessage("Damage", gameObject);
				m_fAccuracyFire++;
					
			}
			else if(hitObject.CompareTag("EnemyHead")){
			
				BloodEffect(hit.point, true);
				// The head collider is a child, so the zombie script is read from its parent.
				ZombieScript sZombie = hitObject.transform.parent.GetComponent<ZombieScript>();
				
				sZombie.SetHeadShot(true);
				sZombie.HeadShot(m_CurrentdataGun.fDamage);
				
				m_fAccuracyFire++;
            }
			else if(hitObject.CompareTag("ItemShell")){
				
				HitItemShell(hit.collider.gameObject);
				m_fAccuracyFire++;
				
			}
			

			
			m_objTargetEffect.transform.position = hit.point;
			m_aniTargetEffect.animation.Play("ZombieDamage2");

		}
		
		
		
	objGun.animation.Stop();
		
		if(m_eBerserk == BERSERK_MODE.BerserkNon){
			objGun.animation.Play(strShot);
		}
		else{
			
			// Berserk modes play the shot clip with the "_b1" suffix, so that clip must exist for
			// each gun.
			objGun.animation.Play(strShot + "_b1");	
		}
		//이거 재생해줘야 그 리코일되는거되는겁니다 ㅡㅡㅋ
		
		
		DecreaseShell();
		
				
	}
	
	/// <summary>
	/// Destroys the pickup and adds a bonus to the reserve: 0.4 times the total in Hellgate mode,
	/// twice the total otherwise. With a total of 90 that is 36 or 180. In reload-free mode the
	/// bonus goes straight into the magazine as well.
	/// </summary>
	public void HitItemShell(GameObject oShell){
		
		Destroy(oShell);
		
		float fBonus = 0;
		
		int iShell = m_iShellTotalCount;			
			
		
		if(GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
			fBonus = m_CurrentdataGun.iTotalBullet * 0.4f;
		else
			fBonus += m_CurrentdataGun.iTotalBullet * 2;
		
		
		iShell += (int)fBonus;
			
		if(m_bReloadFree){
			m_iShellCount += (int)fBonus;
			
			if(m_txtShellCount)
				m_txtShellCount.text = m_iShellCount.ToString();
		}
		
		
		
		
		ChangeTotalShell(iShell);
	}
	
}
