/*
 * Shows the current gun's level-up result with its model and upgraded stats, and offers Facebook
 * and Twitter posts. Start finds the share buttons, registers them with GameManager, calls OnStart
 * to fill the screen and shows an ad. Quit removes the ad and sends Resume to the object given by
 * SetControl. Update scans every touch that ends.
 */
using UnityEngine;

public class ResultLevelUpScript : CommonSocialFeedScript {

	Camera m_cCamera;

	GameObject m_objSmallGun;

	public AudioClip m_sndLevelUp;
	public AudioClip m_sndSelect;

	GameObject m_objControl;

	GameObject m_objBtnOk;

	void Start()
	{
		m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
		
		m_objBtnOk = transform.FindChild("UI_popup_ok").gameObject;

        m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		GameManager.instance.SetFaceBook(m_objFaceBook);
		GameManager.instance.SetTwitter(m_objTwitter, false);

		OnStart();
		GameSetting.instance.Ad(0.0f, true);
	}

	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}

	/// <summary>
	/// Public, so a caller can rerun it; the animation restarts from the beginning. Each call
	/// replaces the gun model under WeaponImage.
	/// </summary>
	public void OnStart()
	{
		animation.Stop();
		animation.Play();

		GunData gun = GunManager.instance.GetGunData(string.Empty);
		gun.LoadKill();

		Destroy(m_objSmallGun);
		m_objSmallGun = (GameObject)Instantiate(Resources.Load("Sim_Guns/"+GunManager.instance.GunName));
		m_objSmallGun.transform.parent = transform.FindChild("WeaponImage").transform;
		m_objSmallGun.transform.localPosition = Vector3.zero;
		m_objSmallGun.SendMessage("SetUpgradeSize");

		TextMesh weaponName=transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
		weaponName.text=gun.strName;

		// Each stat is raised by Level times its upgrade step: fDamage 10, fUpgradeDamage 2 and
		// Level 3 give 16. Speed instead falls by Level times fUpgradeShootingSpeed.
		int Level = gun.Level;
		gun.fDamage += gun.fUpgradeDamage * Level;
		gun.iBullet += gun.iUpgradeBullet * Level;
		gun.Speed -= (Level * gun.fUpgradeShootingSpeed);
		gun.fDuration += (Level * gun.fUpgradeDuration);
		gun.iTotalBullet += (Level * gun.iUpgradeTotalBullet);

		ExText weaponLevel=transform.FindChild("Text_NumWeaponLv").GetComponent<ExText>();
		// The level label is plain "LEVEL " plus the number, for example "LEVEL 3".
		weaponLevel.SetText("LEVEL " + gun.Level.ToString());

		TextMesh weaponDamage=transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
		weaponDamage.text= gun.fDamage.ToString();

		TextMesh weaponSpeed=transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
		// Rate of fire is read through ShootingSpeed() after Speed has been lowered above.
		weaponSpeed.text = gun.ShootingSpeed().ToString();

		TextMesh weaponBullet=transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
		weaponBullet.text= gun.iBullet.ToString();

		TextMesh weaponDuration=transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();
		weaponDuration.text = gun.fDuration.ToString();

		audio.clip = m_sndLevelUp;
		audio.Play();
	}

	void Quit()
	{
		// Removes the ad shown in Start before handing control back.
		GameSetting.instance.DestoryAd();
		m_objControl.SendMessage("Resume");
		Destroy(gameObject);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Quit ();
			return;
		} else if(iPhoneToMouse.touchCount > 0) {
			// Unlike the other pop-ups, every touch is checked, not only the first.
			for (int i = 0; i < iPhoneToMouse.touchCount; i++){
				iPhoneToMouse.pos objTouches = iPhoneToMouse.GetTouch(i);
				if(objTouches.phase == TouchPhase.Ended) {
					Ray objRay;
					RaycastHit objRayHit;
					objRay = m_cCamera.ScreenPointToRay(objTouches.position);
					if (Physics.Raycast(objRay, out objRayHit)) {
						
						// The select sound plays on its own source for any hit, so it still sounds
						// after Quit destroys this object.
						AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
						
						if("UI_popup_ok" == objRayHit.collider.gameObject.name) {
							Quit();
							// Returning stops the loop, so no further touches are handled once the
							// pop-up is being destroyed.
							return;
						} else if("Facebook" == objRayHit.collider.gameObject.name) {
							// The gun data is fetched again and LoadKill is called, with no
							// upgrade math applied. The shared damage and rate of fire can
							// therefore differ from the values shown on screen.
							GunData gun = GunManager.instance.GetGunData(string.Empty);
							gun.LoadKill();
							string title =      "Gun Level Up" + GameSetting.instance.FACEBOOK_MENT;
							string subtitle =   gun.strName + " Level: " + gun.Level.ToString();
							string caption =    "Damage: " + gun.fDamage.ToString() + " / Rate of Fire: " + gun.ShootingSpeed().ToString();
							GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_GUNLEVEL, title, subtitle, caption, "1");
							if( GameManager.instance.Test() ) {
								CompleteFaceBookFeed();
							}
						} else if("Twitter" == objRayHit.collider.gameObject.name) {
							GunData gun = GunManager.instance.GetGunData(string.Empty);
							gun.LoadKill();
							string subtitle =   gun.strName + " Level: " + gun.Level.ToString();
							GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_GUNLEVEL, subtitle);
							if( GameManager.instance.Test() ) {
								CompleteTwitterFeed();
							}
						}
					}
				}
			}
		}
	}
}
