/*
 * Fires a shotgun blast as nine raycasts from Camera.main through a 3x3 grid of screen points
 * around the centre. Each hit plays a hit effect and is handled by its tag. Enemy bodies and the
 * parents of EnemyHead colliders are collected, Bubble is damaged at once, Weapon is sent
 * "Damage", and ItemShell is destroyed and adds ammo. After the loop, head shots are applied
 * first, then body hits, and then every collected zombie has its head-shot flag cleared. Hit
 * effects come from a pool of two instances that are reused in turn.
 */
using UnityEngine;
using System.Collections;using System.Collections.Generic;

public class ShotGunScript : GunScript {
	
	private const float SPREAD = 40f;
	
	/// <summary>
	/// The next pool slot to use, either 0 or 1.
	/// </summary>
	private int m_iEffectIndex = 0;
	
	private GameObject m_objZombieManager;
	
	private GameObject[] m_objGunEffect = new GameObject[2];
	
	/// <summary>
	/// Grid points are SPREAD (40) pixels apart; with a 960x640 screen the corners are (440,360) and
	/// (520,280). Screen size is read once when the field is initialised.
	/// </summary>
	protected Vector3[] arrVec = new Vector3[] {
		new Vector3(Screen.width / 2 - SPREAD, Screen.height / 2 + SPREAD, 0),
		new Vector3(Screen.width / 2, Screen.height / 2 + SPREAD, 0),
		new Vector3(Screen.width / 2 + SPREAD, Screen.height / 2 + SPREAD, 0),
		new Vector3(Screen.width / 2 - SPREAD, Screen.height / 2, 0),
		new Vector3(Screen.width / 2, Screen.height / 2, 0),
		new Vector3(Screen.width / 2 + SPREAD, Screen.height / 2, 0),
		new Vector3(Screen.width / 2 - SPREAD, Screen.height / 2 - SPREAD, 0),
		new Vector3(Screen.width / 2, Screen.height / 2 - SPREAD, 0),
		new Vector3(Screen.width / 2 + SPREAD, Screen.height / 2 - SPREAD, 0)};
	
	/// <summary>
	/// Rebuilt on every Fire. Add does not skip duplicates, so a zombie struck by three pellets is
	/// listed three times and damaged three times.
	/// </summary>
	protected ArrayList m_arrHitHeadShot = new ArrayList();
	
	protected ArrayList m_arrHitDamage = new ArrayList();
	
	private void Awake()
	{
		GameObject objEffect = (GameObject)Resources.Load("Game/ZombieDamage2");
		m_objZombieManager = GameObject.Find("ZombieManager").gameObject;
		
		// Creates the two pooled effects from one prefab and keeps them at (0, 1000) until first
		// used.
		for(int i = 0 ; i < 2 ; ++i)
		{
			m_objGunEffect[i] = (GameObject)Instantiate(objEffect);
			m_objGunEffect[i].transform.position = new Vector3(0, 1000);
		}
	}
	
	protected override void Fire()
	{		
		m_fTimeReFire = 0;
		
		aniFire.Play("Fire_01");
		m_sFpsManager.CrossHairFire();
		// The total goes up by one per shot, but m_fAccuracyFire goes up once per pellet that hits
		// something tagged, so one shot can add up to 9.
		m_fTotalFire++;
		
		m_arrHitHeadShot.Clear();
		
		m_arrHitDamage.Clear();
		
		for(int i = 0 ; i < arrVec.Length ; ++i)
		{
			Ray ray = Camera.main.ScreenPointToRay(arrVec[i]);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) == true)
			{
				GameObject objHit = hit.collider.gameObject;
				// Every pellet that hits anything, even an untagged collider, plays a jittered hit
				// effect.
				GunHitEffect(hit.point, true);
				if(hit.collider.CompareTag("Enemy") == true)
				{
					m_arrHitDamage.Add(objHit);
					
					m_fAccuracyFire++;
					
					BloodEffect(hit.point, false);
				}
				else if(hit.collider.CompareTag("Bubble") == true)
				{
					ZombieScript zombieScript = objHit.GetComponent<ZombieScript>();
					zombieScript.SetHeadShot(false);
					zombieScript.Damage(m_CurrentdataGun.fDamage);
					
					m_fAccuracyFire++;
				}
				else if(hit.collider.CompareTag("Weapon") == true)
				{
					objHit.SendMessage("Damage", gameObject);
					
					m_fAccuracyFire++;
				}
				else if(hit.collider.CompareTag("EnemyHead") == true)				
				{
					// The head collider is a child; its parent holds the ZombieScript that takes
					// the damage.
					m_arrHitHeadShot.Add(objHit.transform.parent.gameObject);

					BloodEffect(hit.point, true);
					
					m_fAccuracyFire++;
				}
				else if(hit.collider.CompareTag("ItemShell") == true)
				{
					Destroy(objHit);
					
					int iTotalCount = m_iShellTotalCount;
					int iPickup = 0;
					if(GameSet.GameMode == GAMEMODE.GAME_HELLGATE)
					{
						// Survival mode picks up 40% of iTotalBullet, cut to a whole number; for
						// example, 8 gives 3. Other modes pick up double, so 8 gives 16.
						iPickup = (int)(m_CurrentdataGun.iTotalBullet * 0.4f);
					}
					else
					{
						iPickup += m_CurrentdataGun.iTotalBullet * 2;
					}
					
					iTotalCount += iPickup;

					// When reloading is free, the pickup also goes straight into the loaded shells
					// and the on-screen count is updated.
					if(m_bReloadFree == true)
					{
						m_iShellCount += iPickup;
						if(m_txtShellCount)
							m_txtShellCount.text = m_iShellCount.ToString();
					}
					
					ChangeTotalShell(iTotalCount);
					
					m_fAccuracyFire++;
				}
			}
				
				
		}
		
		// The head-shot flag is set only around the HeadShot call, so the damage is counted as a
		// head shot.
		for(int i = 0 ; i < m_arrHitHeadShot.Count ; ++i)
		{
			GameObject objZombie = (GameObject)m_arrHitHeadShot[i];
			ZombieScript zombieScript = objZombie.GetComponent<ZombieScript>();
			zombieScript.SetHeadShot(true);
			zombieScript.HeadShot(m_CurrentdataGun.fDamage);
			zombieScript.SetHeadShot(false);
		}
		
		for(int i = 0 ; i < m_arrHitDamage.Count ; ++i)
		{
			GameObject objZombie = (GameObject)m_arrHitDamage[i];
			ZombieScript zombieScript = objZombie.GetComponent<ZombieScript>();
			zombieScript.Damage(m_CurrentdataGun.fDamage);
		}
		
		// Clears the flag on every collected zombie after all damage has been applied, so none is
		// left flagged as a head shot.
		for(int i = 0 ; i < m_arrHitHeadShot.Count ; ++i)
		{
			GameObject objZombie = (GameObject)m_arrHitHeadShot[i];
			ZombieScript zombieScript = objZombie.GetComponent<ZombieScript>();
			zombieScript.SetHeadShot(false);
		}
		
		for(int i = 0 ; i < m_arrHitDamage.Count ; ++i)
		{
			GameObject objZombie = (GameObject)m_arrHitDamage[i];
			ZombieScript zombieScript = objZombie.GetComponent<ZombieScript>();			
			zombieScript.SetHeadShot(false);
		}
	
		objGun.animation.Stop();
		
		if(m_eBerserk == BERSERK_MODE.BerserkNon)
		{
			objGun.animation.Play(strShot);
		}
		else
		{
			// In berserk mode the "_b1" variant of the firing animation plays.
			objGun.animation.Play(strShot + "_b1");
		}
		
		// Uses one shell per shot, however many pellets hit.
		DecreaseShell();
	}
	
	public override void BloodEffect(Vector3 vPos, bool bHead)
	{
		base.BloodEffect(vPos, bHead);
		
		// An enemy hit therefore plays a second, unjittered effect at the same point. With only
		// two pooled effects, each enemy pellet takes over both slots.
		GunHitEffect(vPos);
	}
	
	private void GunHitEffect(Vector3 vPos, bool bEffectCheck = false)
	{	
		// When asked, the effect is shifted up by a random 0.1 to 0.5 units so that overlapping
		// pellet hits spread apart.
		if(bEffectCheck == true)
		{
			float fRand = Random.Range(0.1f, 0.5f);
			int iRand = Random.RandomRange(0, 1);
			
			if(iRand == 1)
			{
				vPos.x -= fRand;
				vPos.y += fRand;
			}
			else
			{
				vPos.y += fRand;
			}
		}
	
		m_objGunEffect[m_iEffectIndex].transform.position = vPos;
		m_objGunEffect[m_iEffectIndex].transform.GetChild(0).animation.Play("ZombieDamage2");
		
		
		// Round-robin over the two pooled effects; a third effect in the same shot moves the first
		// one.
		++m_iEffectIndex;
		if(m_iEffectIndex >= 2)
		{
			m_iEffectIndex = 0;
		}
	}
	
	
	
}
