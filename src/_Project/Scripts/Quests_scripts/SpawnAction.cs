/*
 * A queued action that spawns prefabName at pos through Manager.Spawn with a look direction and
 * aggression flag. It starts the next action in the same frame, without waiting.
 */
using System.Collections;
using UnityEngine;

public class SpawnAction : BasicAction
{
    private string prefabName;
    private Vector3 pos;
    private int lookDir;
    private bool aggr;

    public SpawnAction(string _prefabName, Vector3 _pos, int _lookDir, bool _aggr)
    {
        prefabName = _prefabName;
        pos = _pos;
        lookDir = _lookDir;
        aggr = _aggr;
    }

    public override IEnumerator Invoke()
    {
        Manager.Spawn(prefabName, pos, lookDir, aggr);
        queueOfActions.Next();
        yield break;
    }
}
