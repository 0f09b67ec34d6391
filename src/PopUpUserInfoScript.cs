/*
 * Shows a player statistics popup. Start fills each TextMesh once from GameManager totals and
 * computes the gun collection count and percentage; nothing is refreshed afterwards. Update closes
 * the popup on Escape or on a tap of Ok. Quit resumes the controller set by SetControl and
 * destroys the popup.
 */
using UnityEngine;

public class PopUpUserInfoScript : MonoBehaviour {

    public AudioClip m_sndSelect;

    private GameObject m_objControl;
    private Camera m_cCamera;
    private TextMesh m_txtTotalRank;
    private TextMesh m_txtTotalHellWaveRank;
    private float m_fFirstSize;

	// Use this for initialization
	void Start () {
        m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();

        SetObject();
	}


	
    void SetObject()
    {
		
        TextMesh txtTotalKill = transform.FindChild("Num_TotalKill").GetComponent<TextMesh>();		
       
		txtTotalKill.text = GameManager.instance.TotalKill.ToString();

        transform.FindChild("Num_HellGateBest").GetComponent<TextMesh>().text = GameManager.instance.HellGateBestScore.ToString();
		transform.FindChild("Num_HellGateKill").GetComponent<TextMesh>().text = GameManager.instance.HellGateTotalKill.ToString();
			  
		TextMesh txtHeadShotCombo = transform.FindChild("Num_HeadShotCombo").GetComponent<TextMesh>();
		txtHeadShotCombo.text = GameManager.instance.HeadShotCombo.ToString();
		
		TextMesh txtHeadShot = transform.FindChild("Num_HeadShot").GetComponent<TextMesh>();
		txtHeadShot.text = GameManager.instance.TotalHeadShot.ToString();
		
		TextMesh txtAccumulation = transform.FindChild("Num_TotalPlayTime").GetComponent<TextMesh>();
		txtAccumulation.text = GameManager.instance.MissionPlayCount.ToString();
		
		TextMesh txtBossKill = transform.FindChild("Num_BossKill").GetComponent<TextMesh>();
		txtBossKill.text = GameManager.instance.BoossKill.ToString();
		
		// Both counts are floats so the rate division below is not integer division.
		float totalCount = GunManager.instance.AllGunData.Count;					// 모든 총의 개수	
		float purchaseCount = GunManager.instance.GetAllGunPurchaseCount();			// 구매한 모든 총의 개수

		TextMesh txtGunCollect = transform.FindChild("Num_GunCollect").GetComponent<TextMesh>();
		TextMesh txtGunCollectRate = transform.FindChild("Num_GunCollectRate").GetComponent<TextMesh>();
	
		// The percentage is truncated toward zero: 7 of 30 guns gives 23.33, shown as 23%.
		int gunRate = (int)((purchaseCount / totalCount)*100);
		
		// Whole-number floats print without decimals, so this reads like "7/30".
		txtGunCollect.text = purchaseCount.ToString() + "/" + totalCount.ToString();
		txtGunCollectRate.text = gunRate.ToString() + "%";
    }

	// 제어
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;		
	}
	
	// 일시정지 해제.
	void Resume()
	{
		enabled = true;	
	}
	
	// 일시정지 시작.
	void Pause()
	{
		enabled = false;	
	}
	
	void Quit()
    {
		// PlayClipAtPoint plays on its own temporary source, so the click still finishes after
		// Destroy removes this object.
		AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
		
		m_objControl.SendMessage("Resume");
        Destroy(this.gameObject);
    }

	void Update ()
    {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch =  iPhoneToMouse.GetTouch(0);
			
			if(touch.phase == TouchPhase.Ended)
			{
				RaycastHit hit;
				
				Ray ray = m_cCamera.ScreenPointToRay(touch.position);
			    if(Physics.Raycast(ray, out hit)) 
				{
					if("Ok" == hit.collider.name)
					{
						Quit();
						return;
					}
				}
			}
		}
	}
}
