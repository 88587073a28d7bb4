/*
 * Reads a quest's ActionContainer from a TextAsset's XML text with XmlSerializer; malformed XML
 * makes Deserialize throw.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public static class Serializator
{
    public static ActionContainer DeXml(TextAsset _asset)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(ActionContainer));
        using (StringReader reader = new StringReader(_asset.text))
        {
            return serializer.Deserialize(reader) as ActionContainer;
        }
    }
}
