/*
 * A queued action that moves the level camera to targetPos through ChasePlayerCamera, optionally
 * locking the player and the camera. It starts the next action once the camera stops moving.
 */
using System.Collections;
using UnityEngine;

public class CameraAction : BasicAction
{
    private Transform camera;
    private Vector3 targetPos;
    private float speed;
    private bool lockPlayer;
    private bool lockCamera;

    public CameraAction(Transform _camera, Vector3 _targetPos, float _speed, bool _lockPlayer, bool _lockCamera)
    {
        camera = _camera;
        targetPos = _targetPos;
        speed = _speed;
        lockPlayer = _lockPlayer;
        lockCamera = _lockCamera;
    }

    public override IEnumerator Invoke()
    {
        // The locks are set here and not cleared by this action; they stay until other code
        // changes them.
        Manager.isPlayerLocked = lockPlayer;
        ChasePlayerCamera.inAction = lockCamera;
        //The level's camera puts itself back each frame: it is moved as CameraDot moves it
        ChasePlayerCamera chase = camera.GetComponent<ChasePlayerCamera>();
        chase.SetPosition(targetPos, false, speed);

        // Checks once per frame. If SetPosition leaves changingPosition false, the queue moves on
        // in the same frame.
        while (chase.changingPosition)
        {
            yield return null;
        }
        // The queue advances only through this call, once the move is done.
        queueOfActions.Next();
    }
}
