/*
 * An empty MonoBehaviour with no fields or callbacks.
 */
using UnityEngine;

public class TestSceneThreeScript : MonoBehaviour {
	
}
