using UnityEngine;

public class ViewScript : MonoBehaviour
{
	// Use this for initialization
	void Awake()
    {
    }

    void View(int iRender)
    {
    }
    // Update is called once per frame
    void Update()
    {
        // Keeps the renderer hidden except while an animation plays.
        if (animation.isPlaying)
            renderer.enabled = true;
        else
            renderer.enabled = false;
	}
}
