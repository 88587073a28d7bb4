/// <summary>
/// Four values, each pairing left or right with up or down.
/// </summary>
public enum WireSpriteLocation
{
    LeftUp,
    LeftDown,
    RightUp,
    RightDown
}
