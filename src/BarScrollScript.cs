/*
 * Enables the renderer at one clamped index in two parallel arrays and disables all the others, so
 * only one scroll text and one bar marker show.
 */
using UnityEngine;

public class BarScrollScript : MonoBehaviour
{
    public GameObject[] m_arrTextScroll;
    public GameObject[] m_arrOnBarScroll;

    void SetNum(int iSet)
    {
        if (0 >= iSet)
            iSet = 0;
        // An index past the end of the text array falls to its last entry, so 9 with five entries
        // shows entry 4.
        if (m_arrTextScroll.Length <= iSet)
            iSet = m_arrTextScroll.Length - 1;

        for (int i = 0; i < m_arrTextScroll.Length; i++)
        {
            if (i == iSet)
                m_arrTextScroll[i].renderer.enabled = true;
            else
                m_arrTextScroll[i].renderer.enabled = false;
        }

        for (int j = 0; j < m_arrOnBarScroll.Length; j++)
        {
            if (j == iSet)
                m_arrOnBarScroll[j].renderer.enabled = true;
            else
                m_arrOnBarScroll[j].renderer.enabled = false;
        }
    }
}
