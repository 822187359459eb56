/*
 * Loads one XML language file, picked by the saved "language_selected" index, into key-to-text
 * lookups and serves translated strings. The first instance is kept across scenes and exposed as
 * Instance; later copies destroy themselves. GetText rereads the saved index on every call and
 * finds text only if that index matches the ID attribute of the loaded file. Each file's ID must
 * therefore equal its position in languageFiles.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;

public class Language_Changer_Manager : MonoBehaviour {

    /// <summary>
    /// Order matters: a file's position in this list is the saved language number that selects it.
    /// </summary>
    [SerializeField] public List<TextAsset> languageFiles = new List<TextAsset>();
    Dictionary<int, string> lang_dictionary = new Dictionary<int, string>();
    Dictionary<string, string> key_text_dictionary = new Dictionary<string, string>();
    int Current_Language_Number;

    static Language_Changer_Manager instance;
    public static Language_Changer_Manager Instance
    {
        get { return instance; }
    }


    static bool objCreated;

    void Awake ()
    {
        // Only the first copy, the one kept across scenes, becomes Instance.
        if (!objCreated)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            objCreated = true;
        }
        else
        {
            Destroy(gameObject);
        }
        // Loading runs on every copy, including one that was just scheduled for destruction,
        // because Destroy takes effect later in the frame.
        Current_Language_Number = PlayerPrefs.GetInt("language_selected");
        int id = 0;

        // Clearing first is required because Dictionary.Add throws on a key that is already
        // present.
        key_text_dictionary.Clear();
        lang_dictionary.Clear();
        foreach(TextAsset TA in languageFiles)
        {
            if(id == Current_Language_Number)
            {
                XDocument langData = XDocument.Parse(TA.text);

                // Expects a root Language element with a numeric ID attribute and a LANG
                // attribute; a missing attribute or a non-numeric ID throws.
                lang_dictionary.Add(int.Parse(langData.Element("Language").Attribute("ID").Value), langData.Element("Language").Attribute("LANG").Value);

                foreach (XElement element in langData.Element("Language").Elements())
                {
                    // Every child must carry a key attribute, and two children with the same key
                    // make Add throw.
                    key_text_dictionary.Add(element.Attribute("key").Value, element.Value);
                }
            }
            id++;
        }
    }
    /// <summary>
    /// Repeats the loading done in Awake, for use after the saved language changes.
    /// </summary>
    public void language_has_been_changed()
    {
        Current_Language_Number = PlayerPrefs.GetInt("language_selected");
        int id = 0;

        key_text_dictionary.Clear();
        lang_dictionary.Clear();
        foreach (TextAsset TA in languageFiles)
        {
            if (id == Current_Language_Number)
            {
                XDocument langData = XDocument.Parse(TA.text);

                lang_dictionary.Add(int.Parse(langData.Element("Language").Attribute("ID").Value), langData.Element("Language").Attribute("LANG").Value);

                foreach (XElement element in langData.Element("Language").Elements())
                {
                    key_text_dictionary.Add(element.Attribute("key").Value, element.Value);
                }
            }
            id++;
        }
    }
    public string GetText(string key)
    {
        // The saved choice is reread here, so a change saved without calling
        // language_has_been_changed finds no matching ID and returns the fallback.
        Current_Language_Number = PlayerPrefs.GetInt("language_selected");

        foreach(KeyValuePair<int,string> lang in lang_dictionary)
        {
            if(lang.Key == Current_Language_Number)
            {
                foreach(KeyValuePair<string,string> kt in key_text_dictionary)
                {
                    if(key == kt.Key)
                    {
                        // Text for language number 5 is passed through ArabicFixer before it is
                        // returned.
                        if(Current_Language_Number== 5)
                        {
                            return ArabicSupport.ArabicFixer.Fix(kt.Value);
                        }
                        else
                        {
                            return kt.Value;
                        }
                    }
                }
            }
        }

        // Fallback when no text matches: "Undefined" in debug builds or the Windows editor,
        // otherwise the key itself.
        if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
            return "Undefined";
        else
            return key;
    }
    
}
