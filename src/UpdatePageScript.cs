/*
 * Places one page in a side-by-side row and shows the best trophy and the hell-gate best score.
 * Each LateUpdate it keeps the page's height within a band that follows the main camera's vertical
 * movement since Start.
 */
using UnityEngine;

public class UpdatePageScript : MonoBehaviour
{
	public int m_iPageCount;
	public Color m_cNonComplete = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	public float fPageHeight;
	
	private float m_fPosFirstCameraHeight;
	
	void Start ()
	{
		// Pages sit one screen width apart, so page 2 starts at x = 2 * SCREEN_WIDTH.
		this.transform.position = new Vector3(GameSetting.SCREEN_WIDTH * m_iPageCount, 0, 0);
		SetSize();
		SetTrophy();
		m_fPosFirstCameraHeight = Camera.main.transform.position.y;
		transform.FindChild("Text_HellGate_BestScore").GetComponent<TextMesh>().text = GameManager.instance.HellGateBestScore.ToString();
	}
	
	private void SetTrophy()
	{
		int[] trophyData = GameSetting.instance.TrophyData;
		int iTrophy = 0;
		// Keeps the highest index with a positive entry. For example, data 1,0,2 gives iTrophy 3,
		// and all zeros gives 0, which loads Trophy_0.
		for(int i = 0 ; i<GameSetting.MAXTHROPY ; i++)
		{
			if(0 < trophyData[i])
			{
				iTrophy = i + 1;
			}
		}
		GameObject objTrophy = transform.FindChild("UI_Trophy").transform.FindChild("Trophy").gameObject;
		objTrophy.renderer.material.mainTexture = (Texture2D)Resources.Load("Textures/Trophy/Trophy_"+iTrophy);
	}
	
	void Play()
	{
		audio.Play();
	}
	void Stop()
	{
		audio.Stop();
	}
	
	void OnDisable()
	{
	
	}
	
	void SetSize()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			GameObject objTitle = transform.FindChild("title_backahell").gameObject;
			Vector3 vCharPos = objTitle.transform.localPosition;
			vCharPos.x = -27;
			objTitle.transform.localPosition = vCharPos;
		}
	}
	
	void LateUpdate()
	{
		Vector3 vPos = this.transform.position;
		const float fMargin = 0.5f;
		float fMinY = Camera.main.transform.position.y - m_fPosFirstCameraHeight + fMargin;
		if(fMinY>vPos.y)
		{
			vPos.y = fMinY;
		}
		// With the camera unmoved and fPageHeight 3, y is held between 0.5 and 640.5. If
		// fPageHeight is below 1, this max check runs last and wins.
		float fMaxY = Camera.main.transform.position.y - m_fPosFirstCameraHeight + (fPageHeight-1)*(320) + fMargin;
		if(fMaxY<vPos.y)
		{
			vPos.y = fMaxY;
		}
		
		transform.position = vPos;
	}
}
