using UnityEngine;

public class GunAnimationScript : MonoBehaviour
{
    private CommonGunsScript m_sGunScript;

    // Use this for initialization
    void Start()
    {
        m_sGunScript = transform.parent.GetComponent<CommonGunsScript>();
    }

    /// <summary>
    /// Lets an animation event on this child reach the gun script on the parent.
    /// </summary>
    void DefaultAnimation()
    {
        m_sGunScript.DefaultAnimation();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
