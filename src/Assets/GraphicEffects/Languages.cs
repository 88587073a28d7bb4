/*
 * Loads a localization table from an XML text asset into a key-to-text dictionary and exposes the
 * first instance through a static field. Start reads the language stored in ControlManager, parses
 * the matching asset into an ItemSetSerialized and fills the dictionary. GetLocalizedValue then
 * looks up keys in it, with a placeholder for misses. isLoaded tells other scripts when Start has
 * finished.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class Languages : MonoBehaviour
{
    public TextAsset defaultLanguage;
    public TextAsset russianLanguage;

    private ItemSetSerialized languageContainer;
    private XmlDocument docXML;

    //Program System
    public static Languages instance;
    public bool isLoaded;
    public Dictionary<string, string> localizedText;
    public string currentLanguage;

    private void Start()
    {
        if (instance == null)
        {
            instance = this; //making the only instance
            currentLanguage = ControlManager.controlManager.language;

            //Load xml
            if (LoadXmlData(ControlManager.controlManager.language) == false)
            {
                LoadXmlDefaultData();
                Debug.Log("Loaded default language");
            }

        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
        isLoaded = true;
    }

    //Text From XML files (tranlation files)
    public void LoadXmlData()
    {
        docXML = new XmlDocument();
        docXML.XmlResolver = null;
        docXML.LoadXml(File.ReadAllText(Application.dataPath + "/Languages/English/UI_text.xml"));
        XmlSerializer serializer = new XmlSerializer(typeof(ItemSetSerialized));
        // ChildNodes[1] expects the XML declaration first and the Items root second.
        XmlReader reader = new XmlNodeReader(docXML.ChildNodes[1]);
        languageContainer = (ItemSetSerialized)serializer.Deserialize(reader);
        FillDictionary();
    }

    public void LoadXmlDefaultData()
    {
        docXML = new XmlDocument();
        docXML.XmlResolver = null;
        docXML.LoadXml(defaultLanguage.text);
        XmlSerializer serializer = new XmlSerializer(typeof(ItemSetSerialized));
        XmlReader reader = new XmlNodeReader(docXML.ChildNodes[1]);
        languageContainer = (ItemSetSerialized)serializer.Deserialize(reader);
        FillDictionary();
    }

    /// <summary>
    /// Any unrecognized name falls back to English, and the resolved name is written back to
    /// ControlManager so later reads match the table actually loaded.
    /// </summary>
    public bool LoadXmlData(string _languageName)
    {
        docXML = new XmlDocument();
        docXML.XmlResolver = null;

        switch (_languageName) 
        {
            case "English":
                ControlManager.controlManager.language = _languageName;
                docXML.LoadXml(defaultLanguage.text);
                break;
            case "Русский":
                ControlManager.controlManager.language = _languageName;
                docXML.LoadXml(russianLanguage.text);
                break;
            default:
                ControlManager.controlManager.language = "English";
                docXML.LoadXml(defaultLanguage.text);
                break;
        }

        XmlSerializer serializer = new XmlSerializer(typeof(ItemSetSerialized));
        XmlReader reader = new XmlNodeReader(docXML.ChildNodes[1]);
        languageContainer = (ItemSetSerialized)serializer.Deserialize(reader);
        FillDictionary();

        return true;
    }

    void FillDictionary()
    {
        // The dictionary is rebuilt on every load; Dictionary.Add throws if the file repeats a
        // key.
        localizedText = new Dictionary<string, string>();
        foreach (var item in languageContainer.ItemSet)
        {
            localizedText.Add(item.key, item.translate);
        }
    }

    public string GetLocalizedValue(string key)
    {
        // "No text" is returned both before any table is loaded and for an unknown key.
        string result = "No text";

        if (localizedText == null)
        {
            return result;
        }

        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }

        return result;
    }
}

/// <summary>
/// Expected shape: an Items root holding a Language element whose String children carry Name and
/// Translate attributes.
/// </summary>
[XmlRoot("Items")]
public class ItemSetSerialized
{
    [XmlArray("Language")]
    [XmlArrayItem("String")]
    public List<ItemSerialized> ItemSet;

    public ItemSetSerialized()
    {
        ItemSet = new List<ItemSerialized>();
    }
}

public class ItemSerialized {
    [XmlAttribute("Name")]
    public string key;
    [XmlAttribute("Translate")]
    public string translate;
}
