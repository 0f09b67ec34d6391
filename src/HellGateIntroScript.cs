using UnityEngine;

public class HellGateIntroScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
    }

    /// <summary>
    /// Looks up the background child; throws if the child named HellGateBack is absent.
    /// </summary>
    void SetEndScript()
    {
        GameObject objBack = transform.FindChild("HellGateBack").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
