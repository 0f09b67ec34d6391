using UnityEngine;

/// <summary>
/// Text drawn with LocalizeManager's fonts. Here the text, the font slot and the colour are kept,
/// and the renderer takes the current language's font material in _defaultColor; no glyph mesh is
/// built.
/// </summary>
public class ExText : MonoBehaviour
{
	public enum FontCount
	{
		FontOne,
		FontTwo,
	}

	public	FontCount	_fontCount = FontCount.FontOne;
	public	Color		_defaultColor = Color.white;
	/// <summary>
	/// Language key shown by SetLanguageText.
	/// </summary>
	public	string		strAddress;

	string	m_strText;

	/// <summary>
	/// The text last set, or null when none was set.
	/// </summary>
	public	string	text
	{
		get { return m_strText; }
	}

	void Start()
	{
		// A label with only a language key shows that key's text.
		if (null == m_strText && !string.IsNullOrEmpty(strAddress))
		{
			SetLanguageText();
		}
	}

	public	void	SetText(string strText)
	{
		m_strText = strText;
		RefreshMesh();
	}

	public	void	SetLanguageText()
	{
		SetText(Language.Get(strAddress));
	}

	/// <summary>
	/// Applies the current language's font material and _defaultColor, so a colour change or a
	/// language change shows.
	/// </summary>
	public	void	RefreshMesh()
	{
		if (renderer)
		{
			renderer.material = LocalizeManager.instance.GetMaterial(_fontCount);
			renderer.material.color = _defaultColor;
		}
	}

	public	FontCount	GetFontNum()
	{
		return _fontCount;
	}
}
