/*
 * Spawn action data as read from quest XML: prefab, position, look direction and aggression flag.
 */
using UnityEngine;

public class SpawnActionXML
{
    public string prefabName;
    public Vector3 pos;
    public int lookDir;
    public bool aggr;
}
