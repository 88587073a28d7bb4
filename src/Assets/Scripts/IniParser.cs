/*
 * Reads and writes an INI-style store of sections holding key=value pairs, kept in nested
 * dictionaries. Load must run before Save, since Save writes to the path Load stored.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class IniParser : MonoBehaviour
{
    private string path;
    private Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

    //Reads "[Section]" and "key=value" lines; a missing file leaves it empty
    public void Load(string _path)
    {
        path = _path;
        sections.Clear();
        if (!File.Exists(path))
            return;

        // Pairs before any header fall into the section named by an empty string.
        string section = "";
        foreach (string line in File.ReadAllLines(path))
        {
            string text = line.Trim();
            int equals = text.IndexOf('=');
            // Headers are checked first, so a bracketed line containing '=' is still a section
            // name.
            if (text.StartsWith("[") && text.EndsWith("]"))
                section = text.Substring(1, text.Length - 2).Trim();
            else if (equals > 0)
                Set(section, text.Substring(0, equals).Trim(), text.Substring(equals + 1).Trim());
        }
    }

    public string Get(string _section, string _key, string _default)
    {
        if (sections.ContainsKey(_section) && sections[_section].ContainsKey(_key))
            return sections[_section][_key];
        return _default;
    }

    public void Set(string _section, string _key, string _value)
    {
        if (!sections.ContainsKey(_section))
            sections[_section] = new Dictionary<string, string>();
        // A repeated key overwrites the earlier value.
        sections[_section][_key] = _value;
    }

    public void Save()
    {
        List<string> lines = new List<string>();
        foreach (var section in sections)
        {
            lines.Add("[" + section.Key + "]");
            foreach (var pair in section.Value)
                lines.Add(pair.Key + "=" + pair.Value);
        }
        File.WriteAllLines(path, lines);
    }
}
