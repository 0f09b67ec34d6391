/*
 * A MonoBehaviour whose Start, OnDisable and OnGUI bodies are empty, so it draws and stores
 * nothing.
 */
using UnityEngine;

public class TestSceneTwoScript : MonoBehaviour {
	
	float yStarPos = 3.0f;
	float xStartPos = 5.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	void OnDisable()
	{

	}
	
	void OnGUI () {

		
	}
	
}
