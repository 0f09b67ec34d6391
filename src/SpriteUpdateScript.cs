/*
 * Calls SetLeftPixel on each assigned sprite in every LateUpdate, and shows them all at Start.
 * ViewEnabled shows or hides them, skipping any that are null or have no renderer. View(0) shows
 * them and any other value hides them.
 */
using UnityEngine;

public class SpriteUpdateScript : MonoBehaviour {

	public Sprite[] m_arrSprite = null;
	
	// Use this for initialization
	void Start () {
		
		ViewEnabled(true);
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void LateUpdate()
    {
        // Runs in LateUpdate so that it acts after this frame's Update calls; null entries are
        // skipped.
        for (int i = 0; i < m_arrSprite.Length; ++i)
        {
			if (m_arrSprite[i])
            	m_arrSprite[i].SetLeftPixel();
        }
    }

	public void ViewEnabled(bool bView)
	{
		for(int i = 0 ; i < m_arrSprite.Length ; ++i)
		{
			if(m_arrSprite[i] && m_arrSprite[i].renderer)
			{
				m_arrSprite[i].Hide(!bView);
			}
		}
	}
	
	private void View(int iView)
	{
		if(iView == 0)
		{
			ViewEnabled(true);
		}
		else
		{
			ViewEnabled(false);
		}
	}
}
