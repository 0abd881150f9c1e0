using UnityEngine;
using LitJson;

/// <summary>
/// Translates texts into the device's language from the table in Resources/lang.json.
/// </summary>
public class Lang
{
    private JsonData table;

    private static Lang s_instance;

    public static Lang instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new Lang();
            }
            return s_instance;
        }
    }

    public Lang()
    {
        TextAsset langText = Resources.Load("lang") as TextAsset;
        if (langText != null)
        {
            table = JsonMapper.ToObject(langText.text);
        }
    }

    // Returns the text in the device's language, or the text itself when the table has no entry.
    public string q(string text)
    {
        string language = Application.systemLanguage.ToString();
        if (table != null && table.ContainsKey(language) && table[language].ContainsKey(text))
        {
            return (string)table[language][text];
        }
        return text;
    }
}
