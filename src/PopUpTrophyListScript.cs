/*
 * Shows trophy counts on a horizontal strip that scrolls by pages. Start labels each trophy,
 * darkens those with a zero count and records the strip's limit positions. Update drags the strip
 * with the finger. On release, a movement under 6 units counts as a tap on the quit button, and
 * anything longer calls Scroll, which picks a target page and sets AutoScroll gliding there. While
 * m_bScroll is set, touches are ignored until the strip arrives. Escape or the quit button sends
 * Resume to the controller and destroys the popup.
 */
using UnityEngine;

public class PopUpTrophyListScript : MonoBehaviour {
    /// <summary>
    /// Width of one page in world units. m_vRight sits one interval left of m_vLeft, so the strip
    /// has two page positions.
    /// </summary>
    private const float SCROLL_INTERVAL = 480.0f;

    /// <summary>
    /// Position of the first page. m_vRight.x is 480 less, so "right" has the smaller x.
    /// </summary>
    private Vector3 m_vLeft;
	private Vector3 m_vRight;
	private Vector3 m_vMove;
	private Vector3 m_vBasePosition;
	
	private bool m_bScroll = false;
	private bool m_bTouch = false;
	
	private float m_fScrollSpeed;
	private float m_fDir;
	private float m_fTouchTime = 0;
	private Vector3 m_vTarget;
	
	private float m_fTime;

    private float fDeltaX;
	// 스크롤 되기전의 처음위치
	private Vector2 touchPosition = Vector2.zero;
	
	GameObject m_objControl;
    private Camera m_cCamera;

    public AudioClip m_sndSelect;	
    public GameObject m_objBarScroll;
    private GameObject m_objTrophyPosition;

	// Use this for initialization
	void Start () {
        // SetTitle must run first, because it assigns m_objTrophyPosition, which SetPosition
        // reads.
        SetTitle();
        SetPosition();
        m_cCamera = transform.FindChild("Camera").GetComponent<Camera>();
	}
    
    void SetPosition()
	{
		m_vLeft = m_objTrophyPosition.transform.position;
		m_vRight = m_vLeft;
		m_vRight.x -= SCROLL_INTERVAL;
		m_bScroll = false;
		m_bTouch = false;

		// Resets the page indicator to the first page.
		m_objBarScroll.SendMessage("SetNum", 0); 
    }

    // 자동 스크롤
	void Scroll()
	{
		if(m_bScroll)
		{
			return;	
		}
		
		m_bScroll = true;
		
		// 스크롤 방향
		float fDist = Mathf.Abs(m_objTrophyPosition.transform.position.x - m_vLeft.x)  % SCROLL_INTERVAL;
		
		// Default direction: 1 (next page) if the strip now sits left of where the drag started.
		m_fDir = m_objTrophyPosition.transform.position.x < m_vBasePosition.x ? 1 : -1;		
		
		// 처음 위치에서 일정 픽셀 이상 드래그 했고 터치한 상태의 상황이 0.8초 이내이면
		if( m_fTime < m_fTouchTime + 0.8f && 2.0f < fDist ) 		
		{
			if( 0.0f < fDeltaX )
			{
				m_fDir = 1.0f;
			}
			else
			{
				m_fDir = -1.0f;
			}
		}
		
		
		// 돌어가는 위치 
		m_vTarget = m_vBasePosition;
		
		
		// A direction of 1 targets the next page, one interval further left.
		if(m_fDir == 1)
		{
			m_vTarget.x -= SCROLL_INTERVAL;
		}
		else
		{
			m_vTarget.x += SCROLL_INTERVAL;
		}
		
		// These clamps keep the target on the two pages and turn m_fDir into the sign AutoScroll
		// adds to x. Example with m_vLeft.x = 0: base 0 and direction 1 give a target of -480, the
		// first check sets m_fDir to -1, and the strip moves left.
		if(m_vLeft.x > m_vTarget.x)
		{
			m_vTarget.x = m_vRight.x;
			m_fDir = -1;
		}
		
		if(m_vRight.x < m_vTarget.x)
		{
			m_vTarget.x = m_vLeft.x;
			m_fDir = 1;
		}

		// Example: a target of -480 with m_vLeft.x = 0 gives -1; Abs turns it into page 1.
		float fPageNum = (m_vTarget.x - m_vLeft.x)/ SCROLL_INTERVAL;
		
		// 씬이 변경되서 null이 되기전까지 파라미터를 마이너스 값을 보낼 수도 있어 
		// 절대값으로 곱해준다.
		fPageNum = Mathf.Abs(fPageNum);
		
		m_objBarScroll.SendMessage("SetNum",(int)fPageNum);
		
		
		// The speed is set so the remaining distance takes GameSetting.SCROLL_MOVETIME seconds.
		m_fScrollSpeed = Mathf.Abs(m_vTarget.x - m_objTrophyPosition.transform.position.x) / GameSetting.SCROLL_MOVETIME;
	}

    // 오토 스크롤
	void AutoScroll()
	{
		if(m_bScroll)
		{
			Vector3 position = m_objTrophyPosition.transform.position;
			position.x += m_fScrollSpeed * Time.deltaTime * m_fDir;
			
			// Arrival means passing the target in the direction of travel. The position is then
			// snapped onto the target so it does not overshoot.
			bool bArrived = m_fDir < 0 ? position.x < m_vTarget.x : position.x > m_vTarget.x;
			
			if(bArrived)
			{
				m_bScroll = false;
				position.x =  m_vTarget.x;
			}
			m_objTrophyPosition.transform.position = position;
		}
	}
	
	// 제어
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;		
	}

    void SetTitle()
    {
		m_objTrophyPosition = transform.FindChild("TrophyPosition").gameObject;

		int[] arrTrophyCount = GameSetting.instance.TrophyData;
		
		for(int i = 0; i < GameSetting.MAXTHROPY; ++i)
		{
			int number = i+1;
			GameObject objTrophy = m_objTrophyPosition.transform.FindChild("Trophy"+number.ToString()).gameObject;
			
			objTrophy.transform.FindChild("Text_NumTrophy").GetComponent<TextMesh>().text = "x"+arrTrophyCount[i].ToString();

			Sprite TrophySpr = objTrophy.transform.FindChild("Trophy").GetComponent<Sprite>();
			if(arrTrophyCount[i] == 0)
			{
				Color color = TrophySpr.color;
				
				color.r = 0.1f;
				color.g = 0.1f;
				color.b = 0.1f;
				color.a = 1f;
				
				TrophySpr.SetColor( color );
				TrophySpr.SetLeftPixel();
			}
		}
    }

    void Quit()
    {
		audio.clip = m_sndSelect; 
        audio.Play();
		
		m_objControl.SendMessage("Resume");
        Destroy(this.gameObject);
    }

	// Update is called once per frame
    void Update ()
    {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
		// Runs every frame, giving the clock used by the 0.8 s flick test.
		m_fTime += Time.deltaTime;
		
		if(m_bScroll)
		{
			AutoScroll();
			return;
		}
		
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch =  iPhoneToMouse.GetTouch(0);
			
			
            if(touch.phase == TouchPhase.Began)
			{
				fDeltaX = 0;
				touchPosition = touch.position;
				
				m_vBasePosition = m_objTrophyPosition.transform.position;
				
				m_bScroll = false;
				m_fTouchTime = m_fTime;
				m_bTouch = true;
			}
			
			// A Moved touch with no Began seen first starts the drag here instead.
			if(touch.phase == TouchPhase.Moved)
			{
				if(m_bTouch)
				{
					// fDeltaX is start minus current. The strip follows the finger: a finger moved
					// 30 units left puts the strip at base x - 30.
					fDeltaX = touchPosition.x - touch.position.x;

					m_vMove = m_vBasePosition - new Vector3(fDeltaX,0);		
					m_objTrophyPosition.transform.position = m_vMove;
				}
				else
				{
					fDeltaX = 0;
					touchPosition = touch.position;
					
					m_vBasePosition = m_objTrophyPosition.transform.position;
					
					m_bScroll = false;
					m_fTouchTime = m_fTime;
					
					m_bTouch = true;
				}
			}
			
			if(touch.phase == TouchPhase.Ended)
			{
				if(m_bTouch)
				{
					m_bTouch = false;	
				}
				else
				{
					return;
				}
				
				RaycastHit hit;
				Vector3 touchPos = touch.position;
				
				Ray ray = m_cCamera.ScreenPointToRay(touchPos);
				
				// A total drag under 6 units counts as a tap rather than a scroll.
				if( 6.0f > Mathf.Abs(fDeltaX))
				{
    			    if(Physics.Raycast(ray, out hit)) 
				    {
					    if("UI_popup_Info_quit" == hit.collider.gameObject.name)
					    {
                            Quit();
					    }
				    }
				}
				else
				{
					Scroll();
				}								
			}
		}					
	}
}
