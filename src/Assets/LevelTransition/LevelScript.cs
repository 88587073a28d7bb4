/*
 * Holds a level's tilemap layers, their tint colors and an experience value; SetColors toggles
 * every layer between plain white and its assigned tint. The main map and bushes map at each depth
 * always get the same color, and the road maps are not touched.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour
{

    public UnityEngine.Tilemaps.Tilemap road;
    public UnityEngine.Tilemaps.Tilemap roadBushes;

    public UnityEngine.Tilemaps.Tilemap foreground;
    public UnityEngine.Tilemaps.Tilemap foregroundBushes;

    public UnityEngine.Tilemaps.Tilemap middle;
    public UnityEngine.Tilemaps.Tilemap middleBushes;

    public UnityEngine.Tilemaps.Tilemap background;
    public UnityEngine.Tilemaps.Tilemap backgroundBushes;

    public Color foregroundColor;
    public Color middleColor;
    public Color backgroundColor;

    public int experience;

    /// <summary>
    /// Starts false, so the first SetColors call applies the tints and the next call restores
    /// white.
    /// </summary>
    bool colored;

    //Coloring
    public void SetColors()
    {
        if (colored)
        {
            foreground.color = Color.white;
            foregroundBushes.color = Color.white;

            middle.color = Color.white;
            middleBushes.color = Color.white;

            background.color = Color.white;
            backgroundBushes.color = Color.white;

            colored = false;
        }
        else
        {
            foreground.color = foregroundColor;
            foregroundBushes.color = foregroundColor;

            middle.color = middleColor;
            middleBushes.color = middleColor;

            background.color = backgroundColor;
            backgroundBushes.color = backgroundColor;

            colored = true;
        }
    }
}
