/// <summary>
/// Dialogue action data as read from quest XML: text, avatar name and pause flag.
/// </summary>
public class DialogueActionXML
{
    public string message;
    public string avatarName;
    public bool pause;
}
