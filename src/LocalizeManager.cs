/*
 * Builds per-glyph layout and texture coordinates from the current language's bitmap-font XML and
 * hands them to text rendering by font slot. The singleton parses slot one on creation, and slot
 * two only when the language uses a second font. For the ZH, CH, JA, KO and RU codes, requests for
 * slot two fall back to slot one. SetFont must run again after a language change, since the glyph
 * tables are filled only there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

public class LocalizeManager
{
	private LocalizeManager()
	{
		SetFont();
	}
	static LocalizeManager s_Instance	=	null;
	/// <summary>
	/// Raw font XML assets for slots one and two.
	/// </summary>
	TextAsset 	font, font1;
	XmlFontElement	xmlFontElement, xmlFontElement1;
	/// <summary>
	/// Font size read from each asset's info element; glyph offsets are divided by it.
	/// </summary>
	protected float fontSize, fontSize1;
	/// <summary>
	/// Glyph tables for slots one and two, keyed by character id.
	/// </summary>
	private Dictionary<int, ExChrInfo> charPresets= new Dictionary<int, ExChrInfo>();
	private Dictionary<int, ExChrInfo> charPresets1= new Dictionary<int, ExChrInfo>();

	public static LocalizeManager instance
	{
		get 
		{
			if (null == s_Instance) 
			{ 
				s_Instance = new LocalizeManager(); 
			}
			return s_Instance;
		}	
	}

	/// <summary>
	/// Returns a new Material copied from the language asset on every call, so callers can change
	/// it without touching the shared asset.
	/// </summary>
	public	Material GetMaterial(ExText.FontCount eCount)
	{
		if (ExText.FontCount.FontOne == eCount)
		{
			return new Material((Material)Language.GetAsset("mat_font"));
		}
		else if (ExText.FontCount.FontTwo == eCount)
		{
			if (true == GetMultiFont())
			{
				return new Material((Material)Language.GetAsset("mat_font1"));
			}
			else
			{
				return new Material((Material)Language.GetAsset("mat_font"));
			}
		}
		return new Material((Material)Language.GetAsset("mat_font"));
	}

	public	Dictionary<int, ExChrInfo>	GetCharacterSet(ExText.FontCount eCount)
	{
		if (ExText.FontCount.FontOne == eCount)
		{
			return charPresets;
		}
		else if (ExText.FontCount.FontTwo == eCount)
		{
			if (true == GetMultiFont())
			{
				return charPresets1;
			}
			else
			{
				return charPresets;
			}
		}
		return charPresets;
	}

	public	XmlFontElement	GetXmlFontElement(ExText.FontCount eCount)
	{
		if (ExText.FontCount.FontOne == eCount)
		{
			return xmlFontElement;
		}
		else if (ExText.FontCount.FontTwo == eCount)
		{
			if (true == GetMultiFont())
			{
				return xmlFontElement1;
			}
			else
			{
				return xmlFontElement;
			}
		}
		return xmlFontElement;
	}

	/// <summary>
	/// Returns true when the current language uses a second font; the listed codes share one font
	/// between both slots.
	/// </summary>
	bool	GetMultiFont()
	{
		if (LanguageCode.ZH == Language.CurrentLanguage())
		{
			return false;
		}

		if (LanguageCode.CH == Language.CurrentLanguage())
		{
			return false;
		}

		if (LanguageCode.JA == Language.CurrentLanguage())
		{
			return false;
		}

		if (LanguageCode.KO == Language.CurrentLanguage())
		{
			return false;
		}
		
		if (LanguageCode.RU == Language.CurrentLanguage())
		{
			return false; 
		}
		
		return true;
	}

	/// <summary>
	/// Refills slot one, then slot two only when a second font applies; otherwise slot two keeps
	/// its earlier contents.
	/// </summary>
	public	void	SetFont()
	{
		font = (TextAsset)Language.GetAsset("font");
		SetRefresh(charPresets, font, ref xmlFontElement, ExText.FontCount.FontOne);

		if (false == GetMultiFont())
		{
			return;
		}
		font1 = (TextAsset)Language.GetAsset("font1");
		SetRefresh(charPresets1, font1, ref xmlFontElement1, ExText.FontCount.FontTwo);
	}

	/// <summary>
	/// Deserializes the XML into _xmlFontElement, records the size for the slot, and converts every
	/// char element into an ExChrInfo.
	/// </summary>
	private	void	SetRefresh(Dictionary<int, ExChrInfo> cPreset, TextAsset fontAsset, ref XmlFontElement _xmlFontElement, ExText.FontCount eFont)
	{
		cPreset.Clear();

		// Trimmed so that whitespace before the XML declaration does not make deserialization
		// fail.
		string strFontAsset = System.Text.Encoding.UTF8.GetString(fontAsset.bytes);
		strFontAsset = strFontAsset.Trim();
		StringReader sr = new StringReader(strFontAsset);
		XmlSerializer xml = new XmlSerializer(typeof(XmlFontElement));
		_xmlFontElement = (XmlFontElement)xml.Deserialize(sr);
		
		// 인포
		
		float fSize = 0;
		if (ExText.FontCount.FontOne == eFont)
		{
			fSize = fontSize = _xmlFontElement._info._size;
		}
		else
		{
			fSize = fontSize1 = _xmlFontElement._info._size;
		}
		   
		foreach (XmlCharElement charElement in _xmlFontElement._chars)
		{
			ExChrInfo info = new ExChrInfo();
			info.subMesh = charElement._page;
			// Offsets are expressed in units of the font size. Example: size 32 and xoffset 4 give
			// 0.125.
			info.offset1 = new Vector2(charElement._xOffset  / fSize, 
			                           charElement._yOffset / fSize);
			info.offset2 = new Vector2((charElement._xOffset + charElement._width) / fSize, 
			                           (charElement._yOffset + charElement._height) / fSize);
			// UVs are divided by the texture size and y is flipped, since the XML counts rows from
			// the top and Unity UVs start at the bottom. Example: scaleH 512, y 0 and height 32
			// give uv1.y 0.9375 and uv2.y 1.
			info.uv1 = new Vector2(charElement._x / _xmlFontElement._common._scaleW, 
			                       1f - (charElement._y + charElement._height) / _xmlFontElement._common._scaleH);
			info.uv2 = new Vector2((charElement._x + charElement._width) / _xmlFontElement._common._scaleW,                
			                       1f - charElement._y / _xmlFontElement._common._scaleH);
			// The advance is scaled by the font size and multiplied by the common space attribute.
			info.xAdvance = charElement._xAdvance / _xmlFontElement._info._size * _xmlFontElement._common._space;
			// When ids repeat, the first glyph is kept.
			if (false == cPreset.ContainsKey(charElement._id))
			{
				
				cPreset.Add(charElement._id, info);
			}
		}
	}
	
	/// <summary>
	/// One glyph: its pixel rectangle on a texture page, draw offsets and advance, read from char
	/// attributes.
	/// </summary>
	[System.Serializable]
	public class XmlCharElement
	{
		[XmlAttribute (AttributeName="id")] public int _id;
		[XmlAttribute (AttributeName="x")] public float _x;
		[XmlAttribute (AttributeName="y")] public float _y;
		[XmlAttribute (AttributeName="width")] public float _width;
		[XmlAttribute (AttributeName="height")] public float _height;
		[XmlAttribute (AttributeName="xoffset")] public float _xOffset;
		[XmlAttribute (AttributeName="yoffset")]public float _yOffset;
		[XmlAttribute (AttributeName="xadvance")]public float _xAdvance;
		[XmlAttribute (AttributeName="page")]public int _page;

	}

	/// <summary>
	/// Root of the font XML; info, common and the chars list bind by element name.
	/// </summary>
	[System.Serializable]
	[XmlRootAttribute("font")]
	public class XmlFontElement
	{
		[XmlElement (ElementName="common")] 
		public XmlCommonElement _common;
		[XmlElement (ElementName="info")] 
		public XmlInfoElement _info;
		[XmlArray("chars"), XmlArrayItem("char")]
		public XmlCharElement[] _chars;
	}
	
	/// <summary>
	/// Texture size for normalizing UVs, plus page count, spacing factor and vertical offset.
	/// </summary>
	[System.Serializable]
	public class XmlCommonElement
	{
		[XmlAttribute (AttributeName="scaleW")]public float _scaleW;
		[XmlAttribute (AttributeName="scaleH")]public float _scaleH;
		[XmlAttribute (AttributeName="pages")]public int _pageCount;
		[XmlAttribute (AttributeName="space")] public float _space;
		[XmlAttribute (AttributeName="offsetY")]public float _offsetY;
	}
	
	/// <summary>
	/// Font size used to normalize offsets and advance.
	/// </summary>
	[System.Serializable]
	public class XmlInfoElement
	{
		[XmlAttribute (AttributeName="size")]public float _size;
	}
}

/// <summary>
/// Glyph data from SetRefresh: texture page index, normalized UV corners, and offsets and advance
/// in font-size units.
/// </summary>
public class ExChrInfo
{
	public int subMesh;
	public Vector2 uv1;
	public Vector2 uv2;
	public Vector2 offset1;
	public Vector2 offset2;
	public float xAdvance;
};
