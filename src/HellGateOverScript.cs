/*
 * Fills the survival-mode game-over panel when it starts, writing the current and best scores
 * through GameSetting.CommaCount into two text meshes. The "new" marker stays visible unless the
 * current score is below the best, and PlayNewHightSound plays its clip on the object's
 * AudioSource under the opposite test (equal or higher). SetPopUp hands off to the
 * "ResultHellGate" level, and SetControl only stores the given object.
 */
using UnityEngine;

public class HellGateOverScript : MonoBehaviour {
    private GameObject m_objControl;

    public AudioClip m_sndNewHighScore = null;

	// Use this for initialization
	void	Start () {
        SetTitle();
	}
	
    private void SetPopUp()
    {
        GameSetting.instance.FastNextLevel(Camera.main.gameObject, "ResultHellGate", gameObject);
    }
	
    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
	
    private void SetTitle()
    {
        TextMesh textHellGateHighScore = transform.FindChild( "Text_HellGateHighScore" ).GetComponent<TextMesh>();
        textHellGateHighScore.text = GameSetting.instance.CommaCount( GameManager.instance.HellGateBestScore );

        TextMesh textHellGate = transform.FindChild("Text_HellGateOver").GetComponent<TextMesh>();
        textHellGate.text = GameSetting.instance.CommaCount( GameManager.instance.CurrentHellGateScore );

        // Strict less-than, so a score that ties the best keeps the "new" marker showing; this
        // matches the >= test in PlayNewHightSound.
        if( GameManager.instance.CurrentHellGateScore < GameManager.instance.HellGateBestScore )
        {
            transform.FindChild("Text_HellGateNew").active = false;
        }
    }

    private void PlayNewHightSound()
    {
        if( GameManager.instance.CurrentHellGateScore >= GameManager.instance.HellGateBestScore )
        {
            audio.clip = m_sndNewHighScore;
            audio.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
