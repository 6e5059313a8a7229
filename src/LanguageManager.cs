/*
 * Settles the UI language once in Awake and serves language-dependent resources. Suffix is empty
 * for English and otherwise an underscore plus the enum name, e.g. "_rus" for Russian, for
 * appending to resource names.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{

    public Language CurrentLanguage { get; private set; }

    [SerializeField]
    private Language _currentLanguage;

    [SerializeField]
    private tk2dFontData[] _fonts;

    /// <summary>
    /// A language chosen in the scene wins; auto detects the system language, and unsupported
    /// system languages fall back to English.
    /// </summary>
    void Awake()
    {
        CurrentLanguage = _currentLanguage;
        if (_currentLanguage == Language.auto)
        {

            switch (Application.systemLanguage)
            {
                case SystemLanguage.Russian:
                    CurrentLanguage = Language.rus;
                    break;
                case SystemLanguage.French:
                    CurrentLanguage = Language.fra;
                    break;
                default:
                    CurrentLanguage = Language.eng;
                    break;
            }
        }
    }

    public string Suffix
    {
        get { return CurrentLanguage == Language.eng ? "" : "_" + CurrentLanguage; }
    }

    /// <summary>
    /// Linear search by asset name; returns the first match, or null if no font in the array has
    /// that name.
    /// </summary>
    public tk2dFontData GetFont(string fontName)
    {
        foreach (var font in _fonts)
        {
            if (font.name == fontName)
                return font;
        }
        return null;
    }
}
