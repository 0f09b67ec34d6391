/*
 * Turns finished Facebook and Twitter posts into in-game feed rewards. OnEnable subscribes to the
 * static completion events of FacebookManager and TwitterManager, and OnDisable removes the same
 * handlers. Every Facebook callback ends in SuccccesFacebook and every Twitter callback ends in
 * SuccesTwitter. Subclasses can also reach those two methods directly through CompleteFaceBookFeed
 * and CompleteTwitterFeed.
 */
using UnityEngine;

public class CommonSocialFeedScript : MonoBehaviour {

    protected GameObject	m_objFaceBook = null;
    protected GameObject	m_objTwitter  = null;

	public GameObject m_objFeedBonus = null;
	public AudioClip	m_sndSns;


	// Use this for initialization
	public virtual void Start () {
	

	}

     /// <summary>
     /// The three subscriptions here must match the three removals in OnDisable, or a disabled or
     /// destroyed object keeps receiving these static events.
     /// </summary>
     protected void OnEnable() 
     {
          FacebookManager.facebookComposerCompletedEvent += RequestSucceededFacebook;
          FacebookManager.dialogCompletedWithUrlEvent += RequestDialogSucceededFacebook;
          TwitterManager.requestDidFinishEvent += RequestSucceededTwitter;	
     }
     
     protected void OnDisable() 
     {
          FacebookManager.facebookComposerCompletedEvent -= RequestSucceededFacebook;
          FacebookManager.dialogCompletedWithUrlEvent -= RequestDialogSucceededFacebook;
          TwitterManager.requestDidFinishEvent -= RequestSucceededTwitter;
     }

	/// <summary>
	/// Runs the Facebook reward path without waiting for an SDK event.
	/// </summary>
	protected void CompleteFaceBookFeed()
	{
		SuccccesFacebook();
	}		

	protected void CompleteTwitterFeed()
	{
		SuccesTwitter();
	}		
	
	
	/// <summary>
	/// The URL string is ignored, so any dialog completion counts as a successful post.
	/// </summary>
	protected void RequestDialogSucceededFacebook( string response ) 
	{
		Debug.LogWarning("RequestDialogSucceededFacebook");
          SuccccesFacebook();	
	}

     /// <summary>
     /// The bool argument is not checked, so a false result is rewarded the same way as a true one.
     /// </summary>
     protected void RequestSucceededFacebook( bool response ) 
     {
		Debug.LogWarning("RequestSucceededFacebook");
          SuccccesFacebook();
     }


     protected void RequestSucceededTwitter( object response )
     {
          SuccesTwitter();
     }
	
	
	


	/// <summary>
	/// If today's Facebook bonus has not been given yet, a bonus popup is shown; otherwise only the
	/// share sound plays. The bonus check runs before GameManager.CompleteFaceBookFeed, so it sees
	/// the state from before this post is recorded.
	/// </summary>
	protected void SuccccesFacebook()
	{
		if (!GameManager.instance.HasFacebookDayBonus)
		{
			GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
			obj.transform.parent = this.transform;
			obj.transform.localPosition = new Vector3(60,16,-52);
			GameManager.instance.SetFeedBonus(obj,GameManager.instance.GetFaceBookBonus());
			// The bonus popup removes itself two seconds after it appears.
			Destroy(obj,2);
		}
		else
		{
			audio.clip = m_sndSns;
			audio.Play();
		}


		GameManager.instance.CompleteFaceBookFeed();
		
		GameManager.instance.SetFaceBook(m_objFaceBook);		
	}

	/// <summary>
	/// Follows the same steps as SuccccesFacebook, but uses the Twitter bonus flag and amount and
	/// passes true to SetTwitter.
	/// </summary>
	protected void SuccesTwitter()
	{		
		if (!GameManager.instance.HasTwitterDayBonus)
		{
			GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
			obj.transform.parent = this.transform;
			obj.transform.localPosition = new Vector3(60,16,-52);
			GameManager.instance.SetFeedBonus(obj,GameManager.instance.GetTwitterBonus());
			Destroy(obj,2);
		}		
		else
		{
			audio.clip = m_sndSns;
			audio.Play();
		}


		GameManager.instance.CompleteTwitterFeed();

		GameManager.instance.SetTwitter(m_objTwitter,true);
	}	




	// Update is called once per frame
	protected void Update () {
	


	}
	
}
