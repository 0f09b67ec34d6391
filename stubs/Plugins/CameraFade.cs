// Stand-in for the CameraFade script (a screen overlay colour that fades over time on a camera).
// Nothing is drawn; the overlay colour is kept and moved toward the target frame by frame.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	// The overlay colour now and the one the fade ends on.
	public Color m_cCurrentColor = new Color(0, 0, 0, 0);
	public Color m_cTargetColor = new Color(0, 0, 0, 0);

	Color m_cStartColor;
	float m_fFadeTime;
	float m_fTime;
	bool m_bFading;

	public void SetScreenOverlayColor(Color cColor)
	{
		m_cCurrentColor = cColor;
		m_cTargetColor = cColor;
		m_bFading = false;
	}

	public void StartFade(Color cTarget, float fFadeTime)
	{
		if (fFadeTime <= 0.0f)
		{
			SetScreenOverlayColor(cTarget);
			return;
		}
		m_cStartColor = m_cCurrentColor;
		m_cTargetColor = cTarget;
		m_fFadeTime = fFadeTime;
		m_fTime = 0.0f;
		m_bFading = true;
	}

	void Update()
	{
		if (!m_bFading)
			return;

		m_fTime += Time.deltaTime;
		if (m_fTime >= m_fFadeTime)
		{
			m_cCurrentColor = m_cTargetColor;
			m_bFading = false;
		}
		else
		{
			m_cCurrentColor = Color.Lerp(m_cStartColor, m_cTargetColor, m_fTime / m_fFadeTime);
		}
	}
}
