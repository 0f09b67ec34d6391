/*
 * Places and scales a small gun display for different screens through one setter per context, and
 * can make its child sprites pulse. SetNotice switches pulsing on or off. While it is on, Update
 * calls UpdateNotice, which moves m_fTime back and forth between 0 and COLORTIME and blends every
 * child sprite between white and grey.
 */
using UnityEngine;

public class SelectSmallGunScript : MonoBehaviour {
	
	public float m_fWeaponInformationSize = 1.5f;	
	public float m_fWeaponUpgradeSize = 0.5f;
	
	public float m_fMissionTitleSize = 0.3f;
	public float m_fMissionSize = 0.3f;
	public Vector3 m_vMissionTitlePos = new Vector3(50.0f,0.0f,0.0f);
	public Vector3 m_vMissionPos = new Vector3(0.0f,0.0f,-30.0f);
	
	public float m_fStoreInfoSize = 0.4f;
	public Vector3 m_vStoreInfoPos = new Vector3(-45.0f,0.0f,-30.0f);
	
	public float m_fShotgunSelectInfoSize = 0.5f;
	public Vector3 m_vShogunSelectinfoPos = new Vector3(-45.0f,0.0f,-30.0f);

	private Color UPCOLOR = new Color(1f,1f,1f);
	private Color DNCOLOR = new Color(0.5019608f,0.5019608f,0.5019608f);
	private Color CHANGECOLOR;
	
	private bool  m_bUp;
	private float m_fTime;
	private bool m_bNotiGun = false;
	
	private const float COLORTIME = 0.6f;
	// Use this for initialization
	void Start () {
		CHANGECOLOR = UPCOLOR - DNCOLOR;
	}
	
	void SetNotice(bool bNotice)
	{	
		m_bNotiGun = bNotice;
		
		// Each call restarts the pulse from white, rising.
		m_bUp = true;
		m_fTime = 0.0f;

		// Turning pulsing off only resets alpha to 1; the RGB stays at whatever blend was last
		// applied.
		if(m_bNotiGun == false)
		{
			SetAlpha( 1.0f );	
		}
	}	
	
	void SetInformationSize()
	{
		
	    // Multiplies the current scale, so repeated calls compound: two calls at 1.5 give 2.25.
	    // The mission, store and shotgun setters set an absolute scale instead.
	    transform.localScale *= m_fWeaponInformationSize;
		
	}
	
	void SetMissionSelectTitle()
	{
		transform.localPosition = m_vMissionTitlePos;
		transform.localScale = new Vector3( m_fMissionTitleSize, m_fMissionTitleSize,1.0f );
	}
	void SetMissionSelect()
	{
		transform.localPosition = m_vMissionPos;
		transform.localScale = new Vector3( m_fMissionSize, m_fMissionSize,1.0f );
	}
	
	void SetUpgradeSize()
	{
	    transform.localScale *= m_fWeaponUpgradeSize;
	}
	
	void SetStoreInfo()
	{
		transform.localPosition = m_vStoreInfoPos;
		transform.localScale = new Vector3( m_fStoreInfoSize, m_fStoreInfoSize,1.0f );
	}
	
	void SetSelectShotGunInfo()
	{
		transform.localPosition = m_vShogunSelectinfoPos;
		transform.localScale = new Vector3( m_fShotgunSelectInfoSize, m_fShotgunSelectInfoSize,1.0f );
	}
	
	void SetAlpha( float fAlpha )
	{
		Sprite[] SpriteList = GetComponentsInChildren<Sprite>();
		foreach (Sprite Spr in SpriteList)
		{
			Color color = Spr.color;
			color.a = fAlpha;
			Spr.SetColor( color );  
			Spr.ColorUpdate(); 
		}
	}
	
	// 스프라이트들을 차면 그들의 칼라로 바꾼다
	void SetColor( float fLerp )
	{
		Sprite[] SpriteList = GetComponentsInChildren<Sprite>();
		foreach (Sprite Spr in SpriteList)
		{
			Color color = Spr.color;
			// The sprite's own colour is replaced outright. Both ends have alpha 1, so any alpha
			// set by SetAlpha is lost.
			color = Color.Lerp( UPCOLOR , DNCOLOR , fLerp );
			Spr.SetColor( color );  
			Spr.ColorUpdate(); 
		}
	}
	
	// 스킨을 깜빡이게 한다. 
	void UpdateNotice()
	{
		if( m_bUp )
		{
			m_fTime += Time.deltaTime;
			
			if( COLORTIME < m_fTime )
			{
				m_bUp = false;
				m_fTime = COLORTIME;
			}
		}
		else
		{
			m_fTime -= Time.deltaTime;
			
			if( 0.0f > m_fTime )
			{
				m_bUp = true;
				m_fTime = 0.0f;
			}
		}
		// 0 gives white and 1 gives grey. At 0.3 s the blend is 0.5, about 0.75 grey, and a full
		// out-and-back cycle takes 1.2 s.
		SetColor( m_fTime/COLORTIME );
	}
	
	// Update is called once per frame
	void Update () {
		
		// Nothing changes the sprites until SetNotice(true) has been received.
		if( m_bNotiGun )
		{
			UpdateNotice();
		}
	}
}
