/*
 * Draws a debug GUI column with buttons that raise or lower ZombieManagerScript.HELL_ENERGY by 0.1
 * and a box showing its value; controls double in size when either screen side is at least 960
 * pixels.
 */
using UnityEngine;

public class TestSceneFourScript : MonoBehaviour 
{
	float yStarPos = 3;
	float xStartPos = 5;
	
	void Start () 
	{
	
	}
	
	void OnGUI()
	{
		float wid = (Screen.width>=960 || Screen.height>=960) ? 200 : 100;
		float hei = (Screen.width>=960 || Screen.height>=960) ? 80 : 40;

		
		float spaceWidth = (Screen.width>=960 || Screen.height>=960) ? 30f : 15f;
		
		float spaceHeight = hei + 6;
		
		float posY = yStarPos;
		float posX = xStartPos;
		
		posY = yStarPos;
		// Each control adds spaceHeight before drawing, so the first button sits one row below
		// yStarPos.
		posX = posX + wid + spaceWidth;
		
		//Hell Energy
		if( GUI.Button( new Rect(posX, posY += spaceHeight, wid, hei), "H_Energy_UP" ) )
		{
			ZombieManagerScript.HELL_ENERGY += 0.1f;
		}
		
		if( GUI.Button( new Rect(posX, posY += spaceHeight, wid, hei), "H_Energy_DN" ) )
		{
			ZombieManagerScript.HELL_ENERGY -= 0.1f;
		}
		
		GUI.Box( new Rect(posX, posY += spaceHeight, wid, hei), "H_Energy: " + ZombieManagerScript.HELL_ENERGY);		
	}
}
