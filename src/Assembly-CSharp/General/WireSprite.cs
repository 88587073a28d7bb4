/// <summary>
/// Data for one wire-grid cell: its location tag, which of its four sides are open, and whether all
/// four were forced open.
/// </summary>
public class WireSprite
{
    public WireSpriteLocation loc;

    public bool left;
    public bool right;
    public bool up;
    public bool down;

    public bool all;

    public WireSprite() { }

    public WireSprite(WireSpriteLocation _loc, bool _left, bool _right, bool _up, bool _down)
    {
        loc = _loc;
        left = _left;
        right = _right;
        up = _up;
        down = _down;
    }
}
