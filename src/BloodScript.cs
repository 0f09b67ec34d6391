/*
 * Shows a damage overlay that fades out. EffDamage makes the renderer visible and restarts the
 * timer, and Update lowers its alpha in a straight line until m_fWaitTime has passed. It then
 * hides the overlay and tells the parent's FpsManagerScript that the effect has ended.
 */
using UnityEngine;

public class BloodScript : MonoBehaviour
{
    public float m_fWaitTime;
    private float m_fTime;
    private bool m_bDamage;
    private FpsManagerScript m_sFpsScript;

    // Use this for initialization
    void Start()
    {
        m_bDamage = false;
        renderer.enabled = false;
        m_sFpsScript = transform.parent.GetComponent<FpsManagerScript>();
    }

    public void EffDamage()
    {
        m_bDamage = true;
        m_fTime = 0.0f;
        renderer.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bDamage)
        {
            m_fTime += Time.deltaTime;
            if (m_fWaitTime > m_fTime)
            {
                Color color = renderer.material.color;
                // With m_fWaitTime 2 and 0.5 seconds elapsed, alpha is 1 - 0.25 = 0.75.
                color.a = 1.0f - m_fTime / m_fWaitTime;
                renderer.material.color = color;
            }
            else
            {
                m_bDamage = false;
                renderer.enabled = false;

                m_sFpsScript.SetEffectDamage(false);
            }
        }
    }
}
