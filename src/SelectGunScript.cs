/*
 * Animates one gun entry on the weapon page between its resting place, a zoomed view in front of
 * the camera and a decal view, and keeps its info bar, lock, light and notice in step with its
 * GunData. SelectGun, UnSelectGun, SelectGunDecal and UnSelectGunDecal only set position and scale
 * targets and raise m_bScroll. Update then eases toward those targets each frame until
 * CompleteScroll finds all four reached. Start has to run first, because it records the rest
 * position and the base scales that every target is built from.
 */
using UnityEngine;

public class SelectGunScript : MonoBehaviour
{
    /// <summary>
    /// SelectGun subtracts this from z and UnSelectGun adds it back, so the two calls must stay
    /// paired or the entry drifts in depth.
    /// </summary>
    const float BACK_SCROLL_Z = 45.0f;

    public Vector3 m_vDecalMoveGun;
    public Vector3 m_vSelecMoveGun;

    //상대 오브젝트 백
    GameObject m_objBar;

    //자물쇠
    GameObject m_objLock;

    //뒷배경 총관련 배경
    GameObject m_objBack;

    //Light
    GameObject m_objLight;

    //팝업을 띄워준 조상
    GameObject m_objControl;

    //Gun
    GameObject m_objGun;

    //프리팹 존재할 위치 확정 시키기 위한 Transform
    Vector3 m_vPosGun;
    Vector3 m_vRestPosGun;

    //초기 크기
    Vector3 m_vLocalScale;
    Vector3 m_vLocalBackScale;
    Vector3 m_vLocalLockScale;

    //총 이동시킬 타겟 설정
    float m_fGunSelectMoveTime;
    Vector3 m_vGunMoveTarget;

    //스케일 목표 설정 및 목표 두배
    Vector3 m_vGunScaleTarget;
    Vector3 m_vBackScaleTarget;
    Vector3 m_vLockScaleTarget;

    //스케일 크기 정하기
    public float m_fGunScale = 2f;
    public float m_fBackScale = 2f;

    //데칼쪽으로 보낼때의 스케일 크기
    public float m_fGunDecalScale = 2f;
    public float m_fBackDecalScale = 2f;

    //이동 시간
    public float m_fGunSelectTime = 0.3f;
    public float m_fGunDecalScaleTime = 0.3f;

    //자물쇠만 따로 작아짐 --  1= 원상복귀
    public float m_fLockScale = 1f;

    public AudioClip m_sndSelect;
    //총 Sim인지 아닌지 확인
    bool m_bSim;

    //총 이동이 시작됨
    bool m_bScroll;

    bool m_bDecalBack;

    //실제 스크롤 시간
    float m_fScrollTime;

    void Start()
    {
        Transform tParent = this.transform.parent;
        m_objBack = tParent.transform.parent.FindChild("back").gameObject;
        m_objBar = tParent.transform.FindChild(this.name + "_GunInfoBar").gameObject;
        m_objLock = this.transform.FindChild("lock").gameObject;
        m_objGun = this.transform.FindChild(this.name).gameObject;
        m_objLight = this.transform.FindChild("light").gameObject;

        // Captured once here; UnSelectGun always returns the gun to this position.
        m_vRestPosGun = this.transform.position;
        SetGunInfoBar();
        Init();
    }

    void Init()
    {
        m_vGunMoveTarget = this.transform.position;
        m_vLocalScale = this.transform.localScale;
        m_vLocalBackScale = m_objBack.transform.localScale;
        m_vLocalLockScale = m_objLock.transform.localScale;
        m_bSim = false;
        m_bScroll = false;
        m_bDecalBack = false;
    }

    void SetScript(bool bOn)
    {
        SelectGunScript SGS = this.GetComponent("SelectGunScript") as SelectGunScript;
        SGS.enabled = bOn;
        m_bDecalBack = false;
    }

    void SetGunInfoBar()
    {
        // GunData is looked up by this object's name, as it is in Purchase and Change.
        GunData gd = GunManager.instance.GetGunData(this.gameObject.name);

        m_objLight.renderer.enabled = true;

        if (gd.Purchase)
        {
            Purchase();
        }
        else
        {
            TextMesh textMp = m_objBar.transform.FindChild("Text_NumGp").GetComponent<TextMesh>();
            // Unowned guns show their cash price when iMp is 0 and their Gp price otherwise; owned
            // guns show their level through Purchase.
            if (0 == gd.iMp)
            {
                textMp.text = gd.fCashPrice.ToString();
            }
            else
            {
                textMp.text = gd.iMp.ToString();
            }
        }

        Change();
    }

    void SelectGunDecal()
    {
        // The position at the start of decal view is kept so that UnSelectGunDecal can move back
        // to it.
        m_vPosGun = this.transform.position;

        m_fGunSelectMoveTime = m_fGunDecalScaleTime;
        m_vGunMoveTarget = m_vPosGun + m_vDecalMoveGun;

        m_vGunScaleTarget = m_vLocalScale * m_fGunDecalScale;
        // The lock scale target is left unchanged, so the lock stays at the size SelectGun chose.
        m_vBackScaleTarget = m_vLocalBackScale * m_fBackDecalScale;

        m_bScroll = true;
        m_fScrollTime = 0.0f;
    }

    void UnSelectGunDecal()
    {
        m_fGunSelectMoveTime = m_fGunDecalScaleTime;
        m_vGunMoveTarget = m_vPosGun;

        // Scales return to the zoomed size used by SelectGun rather than the base size, because
        // the gun is still selected.
        m_vGunScaleTarget = m_vLocalScale * m_fGunScale;
        m_vBackScaleTarget = m_vLocalBackScale * m_fBackScale;

        m_bScroll = true;
        m_fScrollTime = 0.0f;
        m_bDecalBack = true;
    }

    void SelectGun(GameObject objControl)
    {
        Camera.main.audio.clip = m_sndSelect;
        Camera.main.audio.Play();

        Vector3 v = this.transform.localPosition;
        v.z += -BACK_SCROLL_Z;
        this.transform.localPosition = v;

        v = m_objBack.transform.localPosition;
        v.z += -BACK_SCROLL_Z;
        m_objBack.transform.localPosition = v;

        Vector3 vZoomCameraPos = Camera.main.transform.position;
        // The target takes the camera's x and y and a z 5 less than the background's new local z,
        // and is then shifted by m_vSelecMoveGun.
        vZoomCameraPos.z = v.z - 5;

        m_fGunSelectMoveTime = m_fGunSelectTime;

        m_vGunMoveTarget = vZoomCameraPos;

        m_vGunMoveTarget = m_vSelecMoveGun + vZoomCameraPos;

        m_vGunScaleTarget = m_vLocalScale * m_fGunScale;
        m_vBackScaleTarget = m_vLocalBackScale * m_fBackScale;
        m_vLockScaleTarget = m_vLocalLockScale * m_fLockScale;

        m_objControl = objControl;

        // The light and info bar are hidden while zoomed; UnSelectGun shows them again and
        // rebuilds the bar.
        GameManager.instance.SetView(this.transform.FindChild("light").gameObject,false);
        GameManager.instance.SetView(m_objBar, false);

        m_bScroll = true;
        m_fScrollTime = 0.0f;

        m_objGun.SendMessage("SetNotice", false);
    }

    void UnSelectGun(GameObject objControl)
    {
        Vector3 v = this.transform.localPosition;
        v.z += BACK_SCROLL_Z;
        this.transform.localPosition = v;

        v = m_objBack.transform.localPosition;
        v.z += BACK_SCROLL_Z;
        m_objBack.transform.localPosition = v;

        m_fGunSelectMoveTime = m_fGunSelectTime;
        m_vGunMoveTarget = m_vRestPosGun;

        // Targets go back to the scales recorded in Init.
        m_vGunScaleTarget = m_vLocalScale;
        m_vBackScaleTarget = m_vLocalBackScale;
        m_vLockScaleTarget = m_vLocalLockScale;

        GameManager.instance.SetView(this.transform.FindChild("light").gameObject, true);
        GameManager.instance.SetView(m_objBar, true);
        SetGunInfoBar();

        m_objControl = objControl;

        m_bScroll = true;
        m_fScrollTime = 0.0f;
    }

    bool CompleteScroll()
    {
        // Exact equality can be reached because UpdateScroll snaps each value to its target once a
        // step stops changing it.
        if (m_vGunMoveTarget != transform.position)
            return false;

        if (transform.localScale != m_vGunScaleTarget)
        {
            return false;
        }


        if (m_objBack.transform.localScale != m_vBackScaleTarget)
            return false;

        if (m_objLock.transform.localScale != m_vLockScaleTarget)
            return false;

        return true;
    }

    void UpdateScroll()
    {
        if (transform.position != m_vGunMoveTarget)
        {
            Vector3 v = this.transform.position;
            // Lerp with a fixed factor covers a share of the remaining gap each frame, whatever
            // the frame time: with 0.3, a gap of 10 becomes 7, then 4.9. Once a step no longer
            // changes the value, the value is set to the target so the animation ends.
            this.transform.position = Vector3.Lerp(this.transform.position, m_vGunMoveTarget, m_fGunSelectMoveTime);
            if (this.transform.position == v)
                this.transform.position = m_vGunMoveTarget;
        }
        if (this.transform.localScale != m_vGunScaleTarget)
        {
            Vector3 v = this.transform.localScale;
            this.transform.localScale = Vector3.Lerp(this.transform.localScale, m_vGunScaleTarget, m_fGunSelectMoveTime);
            if (this.transform.localScale == v)
                this.transform.localScale = m_vGunScaleTarget;
        }
        if (m_objBack.transform.localScale != m_vBackScaleTarget)
        {
            Vector3 v = m_objBack.transform.localScale;
            m_objBack.transform.localScale = Vector3.Lerp(m_objBack.transform.localScale, m_vBackScaleTarget, m_fGunSelectMoveTime);
            if (m_objBack.transform.localScale == v)
                m_objBack.transform.localScale = m_vBackScaleTarget;
        }
        if (m_objLock.transform.localScale != m_vLockScaleTarget)
        {
            Vector3 v = m_objLock.transform.localScale;
            m_objLock.transform.localScale = Vector3.Lerp(m_objLock.transform.localScale, m_vLockScaleTarget, m_fGunSelectMoveTime);
            if (m_objLock.transform.localScale == v)
                m_objLock.transform.localScale = m_vLockScaleTarget;
        }
    }

    void Purchase()
    {
        GunData gd = GunManager.instance.GetGunData(this.gameObject.name);
        GameObject objGpBar = m_objBar.transform.FindChild("UI_bar_gp").gameObject;
        objGpBar.renderer.enabled = false;
        GameObject Text = m_objBar.transform.FindChild("Text_NumGp").gameObject;
        // Owned guns hide the Gp bar and reuse the recoloured price text to show the level, for
        // example Lv. 2/5.
        Text.renderer.material.color = new Color(1f, 0.54901963f, 0f);

        TextMesh textLv = Text.GetComponent<TextMesh>();
        gd.LoadKill();
        textLv.text = "Lv. " + gd.Level.ToString() + "/" + gd.iMaxLevel.ToString();
    }

    void Change()
    {
        GunData gd = GunManager.instance.GetGunData(this.gameObject.name);

        // The lock shows while the unlock stage has not been reached, and the light shows only for
        // owned guns.
        m_objLock.renderer.enabled = !gd.UnlockStage();
        m_objLight.renderer.enabled = gd.Purchase;

        // The notice shows only when UnlockStageView is positive and the gun is unlocked but not
        // yet owned; every other case turns it off.
        if (0 >= gd.UnlockStageView)
        {
            m_objGun.SendMessage("SetNotice", false);
        }
        else if (false == gd.UnlockStage())
        {
            m_objGun.SendMessage("SetNotice", false);
        }
        else if (gd.Purchase)
        {
            m_objGun.SendMessage("SetNotice", false);
        }
        else
        {
            m_objGun.SendMessage("SetNotice", true);
        }
    }

    void Update()
    {
        if (m_bScroll)
        {
            m_fScrollTime += Time.deltaTime;
            UpdateScroll();
            // m_bScroll clears once all four targets match, so any later target change has to
            // raise it again to animate.
            if (CompleteScroll())
            {
                m_bScroll = false;
            }
        }
    }
}
