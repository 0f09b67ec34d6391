using UnityEngine;

public class CrossHairScript : MonoBehaviour
{
    public Material m_matShared; // 공유 마테리얼
    // Use this for initialization
    void Start()
    {
        // Gives every direct child one material so a single change updates the whole crosshair.
        for (int nIdx = 0; nIdx < transform.childCount; nIdx++)
        {
            GameObject obj = transform.GetChild(nIdx).gameObject;
            obj.renderer.sharedMaterial = m_matShared;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
