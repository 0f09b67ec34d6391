using UnityEngine;

/// <summary>
/// Colours the ExText on the same object.
/// </summary>
public class FontColorScript : MonoBehaviour
{
	public	Color	textcolor = Color.white;

	public	void	Refresh()
	{
		ExText exText = GetComponent<ExText>();
		exText._defaultColor = textcolor;
		exText.RefreshMesh();
	}
}
