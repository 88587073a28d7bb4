/*
 * Runs queued actions one at a time as coroutines. Push appends an action and starts it straight
 * away if nothing is running. Next removes the oldest action, gives it a reference back to this
 * queue and starts it. The queue advances only when Next is called again; when the list is empty,
 * Next clears the running action so that a later Push starts immediately.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionQueue : MonoBehaviour
{
    private List<BasicAction> actions;
    private BasicAction m_lastAction;
    void Awake()
    {
        // Registers this component as the shared queue reached through Manager.
        Manager.actionQueue = this;

        this.actions = new List<BasicAction>();
        this.m_lastAction = null;
    }


    // Public methods
    public void Push(BasicAction action)
    {
        this.actions.Add(action);

        // A null m_lastAction means the queue is idle, so the new action starts now instead of
        // waiting for Next.
        if (this.m_lastAction == null)
            this.Next();
    }

    public void Next()
    {
        if (this.actions.Count == 0)
        {
            this.m_lastAction = null;
            return;
        }

        BasicAction action = this.actions[0];
        this.actions.RemoveAt(0);

        this.m_lastAction = action;
        this.m_lastAction.queueOfActions = this;
        this.StartCoroutine(this.m_lastAction.Invoke());
    }

    /// <summary>
    /// Converts XML action descriptions into runtime actions in container order. Entries of any
    /// other type are skipped without error, and camera actions always target the main camera.
    /// </summary>
    public void LoadAction(ActionContainer _actionContainer)
    {
        foreach (var action in _actionContainer.Actions)
        {
            DialogueActionXML dia = action as DialogueActionXML;
            if (dia != null)
            {
                this.Push(
                    new DialogueAction(
                        dia.message,
                        dia.avatarName,
                        dia.pause
                    )
                );
                continue;
            }

            CameraActionXML cam = action as CameraActionXML;
            if (cam != null)
            {
                this.Push(
                    new CameraAction(
                        Camera.main.transform,
                        cam.targetPos,
                        cam.speed,
                        cam.lockPlayer,
                        cam.lockCamera
                    )
                );
                continue;
            }

            SpawnActionXML enm = action as SpawnActionXML;
            if (enm != null)
            {
                this.Push(
                    new SpawnAction(
                        enm.prefabName,
                        enm.pos,
                        enm.lookDir,
                        enm.aggr
                    )
                );
                continue;
            }
        }
    }
}
