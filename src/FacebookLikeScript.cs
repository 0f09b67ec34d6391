using UnityEngine;

/// <summary>
/// Hides this object once the Facebook-like indicator has already been shown.
/// </summary>
public class FacebookLikeScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (!GameSetting.instance.CanIndicate("INDICATE_FACEBOOKLIKE"))
        {
            GameManager.instance.SetView(this.gameObject, false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
