using UnityEngine;

/// <summary>
/// At start, every listed renderer is given the one shared material.
/// </summary>
public class SharedScript : MonoBehaviour {
	public Material m_matShared;

	public GameObject[] m_arrShared;

	// Use this for initialization
	void Start () {

        for (int i = 0; i < m_arrShared.Length; i++)
        {
            m_arrShared[i].renderer.sharedMaterial = m_matShared;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
