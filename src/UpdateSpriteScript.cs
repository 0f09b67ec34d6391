/*
 * Calls SetLeftPixel every frame in LateUpdate on each assigned Sprite, skipping null entries.
 */
using UnityEngine;

public class UpdateSpriteScript : MonoBehaviour
{
    public Sprite[] m_arrSprite;
	void Start () 
	{
       
	}
    void LateUpdate()
    {
        for (int i = 0; i < m_arrSprite.Length; i++)
        {
            if (m_arrSprite[i])
            {
                m_arrSprite[i].SetLeftPixel();
            }
        }
    }
	
}
