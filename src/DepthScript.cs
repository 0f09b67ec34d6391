using UnityEngine;

public class DepthScript : MonoBehaviour {

	public int Depth;
	// Use this for initialization
	void Awake () {

		// Reading material makes a per-object copy; only this renderer's queue shifts by Depth.
		renderer.material.renderQueue += Depth;		
		
	}
}
