/*
 * The root of a quest XML: a list of actions, each element read as dialogue, camera or spawn data
 * by its element name, which is the type's name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class ActionContainer
{
    [XmlArrayItem(typeof(DialogueActionXML))]
    [XmlArrayItem(typeof(CameraActionXML))]
    [XmlArrayItem(typeof(SpawnActionXML))]
    public List<object> Actions = new List<object>();
}
