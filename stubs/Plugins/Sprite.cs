// Stand-in for the sprite component of the 2D sprite package the scenes use (global Sprite class).
// Nothing is drawn: it keeps what scripts set and read (colour, offset, pixel size, width, height); hiding turns its renderer off.
using UnityEngine;

public class Sprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 offset = Vector3.zero;
	public Vector2 pixelDimensions = Vector2.zero;
	public float width;
	public float height;

	public void SetColor(Color c)
	{
		color = c;
	}

	// Re-applies the colour to the mesh; there is no mesh here.
	public void ColorUpdate()
	{
	}

	public void SetOffset(Vector3 o)
	{
		offset = o;
	}

	// Rebuilds the sprite from its pixel size, anchored at its left edge; there is no mesh here.
	public void SetLeftPixel()
	{
	}

	// true hides the sprite, false shows it again.
	public void Hide(bool tf)
	{
		if (renderer)
			renderer.enabled = !tf;
	}
}
