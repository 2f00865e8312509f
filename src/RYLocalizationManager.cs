/*
 * Loads localized strings for the user's language from JSON files and supplies language-specific
 * TextMeshPro font assets and materials. A lazily created static instance is reached through
 * SharedInstance. On every call it compares the language from RYUtilities.GetUserLanguage with the
 * cached one and reloads both dictionaries, a main one and a "_d" dynamic one, when they differ.
 * String lookups try the main dictionary, then the dynamic one, then fall back to the key itself.
 * Font assets and materials are loaded from Resources on first use, cached until
 * SetLocalizationLanguage clears them, and refreshed from fixed reference materials each time they
 * are fetched.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using MiniJSON;
using Almevia;
using System.Security.Cryptography;
using UnityEngine.UI;
using TMPro;

public class RYLocalizationManager : IDisposable
{
    private static RYLocalizationManager _manager;

    private Languages m_currentLanguage;
    public Languages CURRENT_LANGUAGE { get { return m_currentLanguage; } }

    /// <summary>
    /// Can be null if the file's JSON root is not an object, because the cast uses as; lookups
    /// check for null before use.
    /// </summary>
    Dictionary<string, object> m_dictionary;
    public Dictionary<string,object> LanguageDictionary { get { return m_dictionary; }} 
    /// <summary>
    /// Second-level fallback read from the language file path with "_d" appended. Only
    /// loadDictionary and the parameterless UpdateLocalization set it.
    /// </summary>
    Dictionary<string, object> mDynamicLanguageDictionary;

    TMPro.TMP_FontAsset m_fontAsset;
    Material m_titleMat;
    Material m_borderMat;
    Material m_textEffectMat;

    /// <summary>
    /// Loaded once in the constructor. Their preset properties are copied onto the per-language
    /// materials on every fetch.
    /// </summary>
    Material m_titleMatRef;
    Material m_outlineBlackMatRef;
    Material m_textEffectMatRef;

    private RYLocalizationManager()
    {
        m_dictionary = new Dictionary<string, object>();
        // Placeholder only; SharedInstance overwrites it with the user language right after
        // construction.
        m_currentLanguage = Languages.eEnglish;

        m_titleMatRef = Resources.Load(GetFontMatRefPath(TMP_RefMatType.eTitle), typeof(Material)) as Material;
        m_outlineBlackMatRef = Resources.Load(GetFontMatRefPath(TMP_RefMatType.eBlackBorder), typeof(Material)) as Material;
        m_textEffectMatRef = Resources.Load(GetFontMatRefPath(TMP_RefMatType.eTextEffect), typeof(Material)) as Material;
    }

    public void Dispose()
    {

    }

    public static RYLocalizationManager SharedInstance()
    {
        // Read on every call, so a language change takes effect on the next call, which reloads
        // both dictionaries.
        Languages l_language = RYUtilities.GetUserLanguage();

        if (_manager == null)
        {
            // Runs only once, before the first instance is built.
            RYUtilities.SetUpPreferenceFromFile();

            _manager = new RYLocalizationManager();
            _manager.m_currentLanguage = l_language;
            _manager.loadDictionary();
        }
        else if (_manager.m_currentLanguage != l_language)
        {
            _manager.m_currentLanguage = l_language;
            _manager.loadDictionary();
        }
      
        return _manager;
    }

    void loadDictionary()
    {
        string filepath = RYUtilities.getFileNameForLanguage(m_currentLanguage);
        // Both loads share one base path, so the main and dynamic files must sit side by side.
        m_dictionary = Json.Deserialize(RYUtilities.LoadFromFile(filepath)) as Dictionary<string, object>;
        mDynamicLanguageDictionary = Json.Deserialize(RYUtilities.LoadFromFile(filepath + "_d")) as Dictionary<string, object>;
    }

    public void UpdateLocalization()
    {
        string filepath = RYUtilities.getFileNameForLanguage(m_currentLanguage);
        m_dictionary = Json.Deserialize(RYUtilities.LoadFromFile(filepath)) as Dictionary<string, object>;
        mDynamicLanguageDictionary = Json.Deserialize(RYUtilities.LoadFromFile(filepath + "_d")) as Dictionary<string, object>;
    }

    /// <summary>
    /// Replaces only the main dictionary, and only when lanName equals the current language's file
    /// path; the dynamic dictionary is left as it is. If data is not a Dictionary&lt;string,
    /// object&gt;, the main dictionary becomes null, and lookups fall back to the dynamic
    /// dictionary or the key.
    /// </summary>
    public void UpdateLocalization(string lanName, object data)
    {
        string filepath = RYUtilities.getFileNameForLanguage(m_currentLanguage);
        if (filepath == lanName)
        {
            m_dictionary = data as Dictionary<string, object>;
        }
    }

    public string getLocalizedString(string key)
    {
        // Example: a key missing from both dictionaries comes back unchanged, so "PLAY" is
        // returned as "PLAY". A key that is present but whose value is not a string yields null.
        string result = key;

        if (m_dictionary != null && m_dictionary.ContainsKey(key))
        {
            result = m_dictionary[key] as string;
        }
        else if (mDynamicLanguageDictionary != null && mDynamicLanguageDictionary.ContainsKey(key)) {
            result = mDynamicLanguageDictionary[key] as string;
        }

        return result;
    }

    /// <summary>
    /// Does not change m_currentLanguage or reload strings; the dictionaries switch only when
    /// SharedInstance next sees a different language. Clearing the caches makes each getter load
    /// again from Resources on its next use.
    /// </summary>
    public void SetLocalizationLanguage(Languages lan)
    {
        PlayerPrefs.SetInt("LANGUAGE", (int)lan);

        m_fontAsset = null;
        m_titleMat = null;
        m_borderMat = null;
        m_textEffectMat = null;
    }

    #region TMP_FONT_PART

    public TMP_FontAsset GetFontAssetFromResource()
    {
        // Stays null when the custom-font check fails. Because a null field is not treated as
        // cached, the check and load are repeated on each call.
        if(m_fontAsset == null && RYUtilities.ShouldLoadCustomFontForTMP_PRIVATE())
            m_fontAsset = Resources.Load(GetFontPath(), typeof(TMP_FontAsset)) as TMP_FontAsset;
        return m_fontAsset;
    }

    public Material GetTitleMatFromResource()
    {
        if (m_titleMat == null)
        {
            m_titleMat = Resources.Load(GetFontTitlePath(), typeof(Material)) as Material;
        }
        // Runs on every call, not just the first, so the reference material's preset properties
        // are reapplied each time the material is fetched.
        TMP_MaterialManager.CopyMaterialPresetProperties(m_titleMatRef, m_titleMat);
        return m_titleMat;
    }

    Material GetBlackBorderMatFromResource()
    {
        if (m_borderMat == null)
        {
            m_borderMat = Resources.Load(GetFontBlackBorderPath(), typeof(Material)) as Material;
        }
        TMP_MaterialManager.CopyMaterialPresetProperties(m_outlineBlackMatRef, m_borderMat);
        return m_borderMat;
    }

    Material GetBlackTextEffectMatFromResource()
    {
        if (m_textEffectMat == null)
        {
            m_textEffectMat = Resources.Load(GetFontTextEffectPath(), typeof(Material)) as Material;
        }
        TMP_MaterialManager.CopyMaterialPresetProperties(m_textEffectMatRef, m_textEffectMat);
        return m_textEffectMat;
    }

    /// <summary>
    /// Leaves the material untouched when RYUtilities.ShouldCustomFont returns false or when
    /// fontType has no case here. The TextMeshPro overload below follows the same rules for
    /// world-space text.
    /// </summary>
    public void SetTextMat(TextMeshProUGUI sourceTextAsset, Almevia.FontMatType fontType , List<Languages> m_excludedLang =null)
    {
        if (RYUtilities.ShouldCustomFont(fontType , m_excludedLang))
        {
            switch (fontType)
            {
                case Almevia.FontMatType.eTitleMat:
                    {
                        sourceTextAsset.fontSharedMaterial = GetTitleMatFromResource();
                    }
                    break;
                case Almevia.FontMatType.eBlackBorder:
                    {
                        sourceTextAsset.fontSharedMaterial = GetBlackBorderMatFromResource();
                    }
                    break;
                case Almevia.FontMatType.eTextEffect:
                    {
                        sourceTextAsset.fontSharedMaterial = GetBlackTextEffectMatFromResource();
                    }
                    break;
            }
        }
    }

    public void SetTextMat(TextMeshPro sourceTextAsset, Almevia.FontMatType fontType , List<Languages> m_excludedLang = null)
    {
        if (RYUtilities.ShouldCustomFont(fontType , m_excludedLang))
        {
            switch (fontType)
            {
                case Almevia.FontMatType.eTitleMat:
                    {
                        sourceTextAsset.fontSharedMaterial = GetTitleMatFromResource();
                    }
                    break;
                case Almevia.FontMatType.eBlackBorder:
                    {
                        sourceTextAsset.fontSharedMaterial = GetBlackBorderMatFromResource();
                    }
                    break;
                case Almevia.FontMatType.eTextEffect:
                    {
                        sourceTextAsset.fontSharedMaterial = GetBlackTextEffectMatFromResource();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Only the six listed languages get a path; any other language, English included, leaves the
    /// result as the empty string. The border, text-effect and font path getters below cover the
    /// same six languages.
    /// </summary>
    public string GetFontTitlePath()
    {
        string fileName = string.Empty;

        switch (CURRENT_LANGUAGE)
        {
            case Languages.eJapanese: { fileName = "Font/Mat/Title/Japanese title"; } break;
            case Languages.eChinese: { fileName = "Font/Mat/Title/Chinese title"; } break;
            case Languages.eThai: { fileName = "Font/Mat/Title/Thai title"; } break;
            case Languages.eKorean: { fileName = "Font/Mat/Title/Korean title"; } break;
            case Languages.eSimplifiedChinese: { fileName = "Font/Mat/Title/SimplifiedChinese title"; } break;
            case Languages.eTurkish: { fileName = "Font/Mat/Title/Turkish title"; } break;
        }

        return fileName;
    }

    public string GetFontBlackBorderPath()
    {
        string fileName = string.Empty;

        switch (CURRENT_LANGUAGE)
        {
            case Languages.eJapanese: { fileName = "Font/Mat/Border/Japanese border black"; } break;
            case Languages.eChinese: { fileName = "Font/Mat/Border/Chinese border black"; } break;
            case Languages.eThai: { fileName = "Font/Mat/Border/Thai border black"; } break;
            case Languages.eKorean: { fileName = "Font/Mat/Border/Korean border black"; } break;
            case Languages.eSimplifiedChinese: { fileName = "Font/Mat/Border/SimplifiedChinese border black"; } break;
            case Languages.eTurkish: { fileName = "Font/Mat/Border/Turkish border black"; } break;
        }

        return fileName;
    }

    public string GetFontTextEffectPath()
    {
        string fileName = string.Empty;

        switch (CURRENT_LANGUAGE)
        {
            case Languages.eJapanese: { fileName = "Font/Mat/TextEffect/Japanese TextEffect"; } break;
            case Languages.eChinese: { fileName = "Font/Mat/TextEffect/Chinese TextEffect"; } break;
            case Languages.eThai: { fileName = "Font/Mat/TextEffect/Thai TextEffect"; } break;
            case Languages.eKorean: { fileName = "Font/Mat/TextEffect/Korean TextEffect"; } break;
            case Languages.eSimplifiedChinese: { fileName = "Font/Mat/TextEffect/SimplifiedChinese TextEffect"; } break;
            case Languages.eTurkish: { fileName = "Font/Mat/TextEffect/Turkish TextEffect"; } break;
        }

        return fileName;
    }

    public string GetFontPath()
    {
        string fileName = string.Empty;

        switch (CURRENT_LANGUAGE)
        {
            case Languages.eJapanese: { fileName = "Font/Japanese SDF"; } break;
            case Languages.eChinese: { fileName = "Font/Chinese SDF"; } break;
            case Languages.eThai: { fileName = "Font/Thai SDF"; } break;
            case Languages.eKorean: { fileName = "Font/Korean SDF"; } break;
            case Languages.eSimplifiedChinese: { fileName = "Font/SimplifiedChinese SDF"; } break;
            case Languages.eTurkish: { fileName = "Font/Turkish SDF"; } break;
        }

        return fileName;
    }

    /// <summary>
    /// Maps each reference-material kind to a fixed path that does not depend on language. An
    /// unlisted kind returns the empty string.
    /// </summary>
    public string GetFontMatRefPath(TMP_RefMatType matType)
    {
        string fileName = string.Empty;

        switch (matType)
        {
            case TMP_RefMatType.eTitle: { fileName = "Font/MatRef/Title"; } break;
            case TMP_RefMatType.eBlackBorder: { fileName = "Font/MatRef/OutLine_black"; } break;
            case TMP_RefMatType.eTextEffect: { fileName = "Font/MatRef/TextEffect"; } break;
        }
        return fileName;
    }

    #endregion
}
