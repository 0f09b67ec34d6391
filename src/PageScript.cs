/*
 * Places a page one screen width per page index along x and sizes its background for the platform.
 * Each LateUpdate then keeps the page's y inside a band that follows how far the main camera has
 * moved since Awake.
 */
using UnityEngine;

public class PageScript : MonoBehaviour
{
    public Color m_cNonComplete = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    /// <summary>
    /// 이 Page가 표시해줄 스테이지 단계, 1부터 시작한다.
    /// </summary>
    public int m_iPageCount;
    public float fPageHeight;
    float m_fPosFirstCameraHeight;

    void Awake()
    {
        // For example, page index 2 with a screen width of 960 puts the page at x 1920.
        this.transform.position = new Vector3(GameSetting.SCREEN_WIDTH * m_iPageCount, 0, 0);
        SetSize();
        m_fPosFirstCameraHeight = Camera.main.transform.position.y;
    }

    void SetSize()
    {
        // Only pages 1 to 6 are centred and resized; pages with any other index keep their layout.
        if (1 <= m_iPageCount && 7 > m_iPageCount)
        {
            GameObject oBack = transform.FindChild("back").gameObject;
            Vector3 v = oBack.transform.localPosition;
            v.x = GameSetting.SCREEN_WIDTH / 2.0f;
            oBack.transform.localPosition = v;

            GameObject oControl = transform.FindChild("GunControl").gameObject;
            v = oControl.transform.localPosition;
            v.x = GameSetting.SCREEN_WIDTH / 2.0f;
            oControl.transform.localPosition = v;

            Sprite s = oBack.GetComponent<Sprite>();
            if (PLATFORM.IPHONE == GameSetting.instance.APPLICATION_PLATFORM)
            {
                s.width = 960.0f;
                s.height = 640.0f;
            }
            else if (PLATFORM.ANDROID == GameSetting.instance.APPLICATION_PLATFORM)
            {
                s.width = 1068.0f;
                s.height = 712.0f;
            }
        }
    }

    void LateUpdate()
    {
        Vector3 v = transform.position;

        float fMin = Camera.main.transform.position.y - m_fPosFirstCameraHeight + 0.5f;
        if (fMin > v.y)
            v.y = fMin;
        
        // With the camera 100 above its starting height and fPageHeight 3, y is held between 100.5
        // and 740.5.
        float fMax = Camera.main.transform.position.y - m_fPosFirstCameraHeight + ((fPageHeight - 1) * 320.0f) + 0.5f;

        if (fMax < v.y)
            v.y = fMax;

        transform.position = v;
    }
}
