/*
 * Builds a random grid of wire tiles at Start and places a prefab for each tile. Generate fills a
 * 20 by 20 array of WireSprite. Border cells are created first with all sides open, then interior
 * cells are filled row by row, with CheckNextDoor deciding each side from the cell's neighbours.
 * Spawn then reads the array, loads prefabs from Resources/SpritePrefabs by a name built from the
 * open sides, and lays them out half a unit apart, x to the right and y downward.
 */
using UnityEngine;

public class WireGenerator : MonoBehaviour
{
    private WireSprite[,] maze;

    int width = 20;
    int height = 20;
    float xSize = 0.5f;
    float ySize = 0.5f;

    // Use this for initialization
    void Start()
    {
        maze = new WireSprite[width, height];
        Generate();
        Spawn();
    }

    void Spawn()
    {
        string spawnName;
        // Interior cells get a tile named from their open sides in the order U, R, D, L, so a cell
        // open up and right becomes "_UR". Cells forced open get "_F_0" or "_F_1", because the int
        // Random.Range excludes its maximum. Cell (3, 2) lands at (1.5, -1.0).
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                spawnName = "_";
                if (maze[x, y].up) spawnName += "U";
                if (maze[x, y].right) spawnName += "R";
                if (maze[x, y].down) spawnName += "D";
                if (maze[x, y].left) spawnName += "L";
                
                if (maze[x, y].all)
                {
                    spawnName = "_F_" + Random.Range(0, 2);
                }

                if (x != 0 && y != 0 && x != width - 1 && y != height - 1)
                {
                    GameObject go = Instantiate(Resources.Load("SpritePrefabs/" + spawnName)) as GameObject;
                    go.transform.position = new Vector2(x * xSize, y * -ySize);
                }
            }
        }

        // Border cells are not spawned from the array: each edge gets its own Corner prefab, and
        // the four corners get Empty.
        for (int y = 1; y < height - 1; y++)
        {
            GameObject go = Instantiate(Resources.Load("SpritePrefabs/" + "Corner_L")) as GameObject;
            go.transform.position = new Vector2(0, y * -ySize);
        }
        for (int y = 1; y < height - 1; y++)
        {
            GameObject go = Instantiate(Resources.Load("SpritePrefabs/" + "Corner_R")) as GameObject;
            go.transform.position = new Vector2((width - 1) * xSize, y * -ySize);
        }
        for (int x = 1; x < width - 1; x++)
        {
            GameObject go = Instantiate(Resources.Load("SpritePrefabs/" + "Corner_U")) as GameObject;
            go.transform.position = new Vector2(x * xSize, 0);
        }
        for (int x = 1; x < width - 1; x++)
        {
            GameObject go = Instantiate(Resources.Load("SpritePrefabs/" + "Corner_D")) as GameObject;
            go.transform.position = new Vector2(x * xSize, (height - 1) * -ySize);
        }

        GameObject go1 = Instantiate(Resources.Load("SpritePrefabs/" + "Empty")) as GameObject;
        go1.transform.position = new Vector2(0, 0);
        GameObject go2 = Instantiate(Resources.Load("SpritePrefabs/" + "Empty")) as GameObject;
        go2.transform.position = new Vector2(0, (height - 1) * -ySize);
        GameObject go3 = Instantiate(Resources.Load("SpritePrefabs/" + "Empty")) as GameObject;
        go3.transform.position = new Vector2((width - 1) * xSize, (height - 1) * -ySize);
        GameObject go4 = Instantiate(Resources.Load("SpritePrefabs/" + "Empty")) as GameObject;
        go4.transform.position = new Vector2((width - 1) * xSize, 0);
    }

    /// <summary>
    /// This is only called for interior cells, so the neighbours at x-1, x+1, y-1 and y+1 always
    /// lie inside the array.
    /// </summary>
    void CheckNextDoor(int _x, int _y)
    {
        // Up and left copy the matching side of the cells above and to the left. Those cells
        // already exist because the loop runs row by row, left to right. In row 1 and column 1
        // they are border cells, so those sides are open.
        if (maze[_x, _y - 1].down)
        {
            maze[_x, _y].up = true;
        }
        else
        {
            maze[_x, _y].up = false;
        }

        if (maze[_x - 1, _y].right)
        {
            maze[_x, _y].left = true;
        }
        else
        {
            maze[_x, _y].left = false;
        }

        // The right neighbour is still null except at x = width - 2, where it is the border column
        // with left open. So only the last interior column gets a fixed right side; every other
        // cell gets a coin flip.
        if (maze[_x + 1, _y] != null)
        {
            if (maze[_x + 1, _y].left)
            {
                maze[_x, _y].right = true;
            }
            else
            {
                maze[_x, _y].right = false;
            }
        }
        else
        {
            if (Random.value > 0.5f)
            {
                maze[_x, _y].right = true;
            }
            else
            {
                maze[_x, _y].right = false;
            }
        }

        // Likewise, the cell below exists only for the last interior row, whose down side is
        // therefore always open.
        if (maze[_x, _y + 1] != null)
        {
            if (maze[_x, _y + 1].up)
            {
                maze[_x, _y].down = true;
            }
            else
            {
                maze[_x, _y].down = false;
            }
        }
        else
        {
            if (Random.value > 0.5f)
            {
                maze[_x, _y].down = true;
            }
            else
            {
                maze[_x, _y].down = false;
            }
        }

        int chance = 0;
        if (maze[_x, _y].up)
        {
            chance++;
        }
        if (maze[_x, _y].down)
        {
            chance++;
        }
        if (maze[_x, _y].left)
        {
            chance++;
        }
        if (maze[_x, _y].right)
        {
            chance++;
        }
        // A cell with zero or one open sides is opened on all four and flagged all, and Spawn
        // turns it into an _F_ tile. A cell that gets four sides from its neighbours keeps the
        // name _URDL.
        if (chance < 2)
        {
            maze[_x, _y].up = true;
            maze[_x, _y].right = true;
            maze[_x, _y].down = true;
            maze[_x, _y].left = true;

            maze[_x, _y].all = true;
        }

        // loc alternates with column parity and is advanced by one on odd rows, the same parity
        // pattern Generate gives the border cells.
        if (_x % 2 == 0)
        {
            maze[_x, _y].loc = WireSpriteLocation.LeftUp;
        }
        else
        {
            maze[_x, _y].loc = WireSpriteLocation.RightUp;
        }
        if (_y % 2 != 0)
        {
            maze[_x, _y].loc += 1;
        }
    }

    void Generate()
    {
        for (int x = 0; x < width; x++)
        {
            WireSpriteLocation loc;
            if (x % 2 == 0)
            {
                loc = WireSpriteLocation.LeftUp;
            }
            else
            {
                loc = WireSpriteLocation.RightUp;
            }
            maze[x, 0] = new WireSprite(loc, true, true, true, true);
            maze[x, height - 1] = new WireSprite(loc + 1, true, true, true, true);
        }

        for (int y = 0; y < height; y++)
        {
            WireSpriteLocation loc;
            if (y % 2 == 0)
            {
                loc = WireSpriteLocation.LeftUp;
            }
            else
            {
                loc = WireSpriteLocation.LeftDown;
            }
            maze[0, y] = new WireSprite(loc, true, true, true, true);
            maze[width - 1, y] = new WireSprite(2 + loc, true, true, true, true);

        }

        for (int y = 1; y < height - 1; y++)
        {
            for (int x = 1; x < width - 1; x++)
            {
                maze[x, y] = new WireSprite();
                CheckNextDoor(x, y);
            }
        }
    }
}
