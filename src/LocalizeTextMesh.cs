/*
 * LocalizedText holds one string per language and returns the current language's string, falling
 * back to English; LocalizeTextMesh writes that string into a tk2d text mesh when SetLocalization
 * is called, or in Awake when a font named with the language suffix exists.
 */
using UnityEngine;

[System.Serializable]
public class LocalizedText
{
	[TextArea(3, 10)]
	public string _eng;
	[TextArea(3, 10)]
	public string _rus;
	[TextArea(3, 10)]
	public string _fra;

	public string InCurrentLanguage
	{
		get
		{
			switch (Game.Language.CurrentLanguage)
			{
				case Language.eng:
					return _eng;
				case Language.rus:
					return _rus;
				case Language.fra:
					return _fra;
				default:
					return _eng;
			}
		}
	}

	public override string ToString()
	{
		return InCurrentLanguage;
	}

	/// <summary>
	/// A null LocalizedText converts to an empty string instead of throwing.
	/// </summary>
	public static implicit operator string(LocalizedText localizedText) 
	{
		if (localizedText != null)
			return localizedText.ToString();
		else
			return string.Empty;
	}
}

public class LocalizeTextMesh : MonoBehaviour
{
	
	public LocalizedText _text;
	tk2dTextMesh _textMesh;
	public void SetLocalization(LocalizedText localization)
	{
		_textMesh = GetComponent<tk2dTextMesh>();
		_text = localization;
		if (localization != null)
			_textMesh.text = _text;
		else
			_textMesh.text = string.Empty;
	}

	void Awake()
	{
		_textMesh = GetComponent<tk2dTextMesh>();

		var currentFontName = _textMesh.font.name;

		var localizedFontName = currentFontName + Game.Language.Suffix;

		var localizedFont = Game.Language.GetFont(localizedFontName);

		// Without a suffixed font, the mesh keeps its scene font and text.
		if (localizedFont == null)
			return;

		var newText = GetText();
		

		_textMesh.font = localizedFont;

		_textMesh.text = newText;
	}

	string GetText()
	{
		return _text.InCurrentLanguage;
	}
}
