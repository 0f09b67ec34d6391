/*
 * Shows the logo scene for two seconds, then loads the "Load" scene.
 */
using UnityEngine;
using System.Collections;

public class GameLogo : MonoBehaviour {

	// Use this for initialization
	private IEnumerator Start () 
   {
    	yield return new WaitForSeconds(2);
    	Application.LoadLevel("Load");	
	}
	

}
