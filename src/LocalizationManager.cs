using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Gives the localized text for a key from the table in Resources, in the device's language
/// (English when the table has no text for it). A key not in the table comes back as "[key]".
/// </summary>
public class LocalizationManager : CalletorSingleton<LocalizationManager>
{
    private const string cTablePath = "XML/Localization";
    private const string cKeyAttribute = "Key";

    private readonly Dictionary<string, string> mTexts = new Dictionary<string, string>();
    private eLanguage mLanguage = eLanguage.English;

    protected override void Awake()
    {
        base.Awake();

        // Languages the table has no name for read in English.
        if (!Enum.TryParse(Application.systemLanguage.ToString(), out mLanguage))
        {
            mLanguage = eLanguage.English;
        }

        LoadTable();
    }

    public string RequestText(string key)
    {
        string text;
        if (key != null && mTexts.TryGetValue(key, out text))
        {
            return text;
        }

        DebugUtils.LogWarning("LocalizationManager: no text for key {0}", key);
        return "[" + key + "]";
    }

    /// <summary>
    /// Each entry is an element with a Key attribute and one attribute per language (eLanguage
    /// names); the current language's text is kept, or the English one when it has none.
    /// </summary>
    private void LoadTable()
    {
        mTexts.Clear();

        TextAsset table = Resources.Load<TextAsset>(cTablePath);
        if (table == null)
        {
            DebugUtils.LogError("LocalizationManager: no table at {0}", cTablePath);
            return;
        }

        foreach (XElement entry in XDocument.Parse(table.text).Root.Elements())
        {
            XAttribute key = entry.Attribute(cKeyAttribute);
            XAttribute text = entry.Attribute(mLanguage.ToString()) ?? entry.Attribute(eLanguage.English.ToString());

            if (key != null && text != null)
            {
                mTexts[key.Value] = text.Value;
            }
        }
    }
}
