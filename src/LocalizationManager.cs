/*
 * Looks up display texts by key, read once from the JSON file for the system language.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key, read once from Resources/Localization/&lt;languageType&gt;.
/// </summary>
public class LocalizationManager
{
    const string Path = "Localization/";
    static LocalizationManager _instance;
    public static LocalizationManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            return _instance;
        }
    }

    public LanguageType languageType;
    Dictionary<string, string> dict = new Dictionary<string, string>();

    private LocalizationManager()
    {
        // Only Chinese and ChineseSimplified choose Chinese; any other language,
        // ChineseTraditional included, gets English.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            languageType = LanguageType.Chinese;
        }
        else
        {
            languageType = LanguageType.English;
        }
        // The path is built from the enum's name, such as Localization/English; a key that appears
        // twice keeps its last value.
        foreach (var item in ReadMessage.ReadJson<DialogItem>(Path + languageType))
        {
            dict[item.key] = item.value;
        }
    }

    public string GetValue(string key)
    {
        return dict.GetValue(key);
    }
}
