/*
 * Camera action data as read from quest XML: target, speed and two lock flags.
 */
using UnityEngine;

public class CameraActionXML
{
    public Vector3 targetPos;
    public float speed;
    public bool lockPlayer;
    public bool lockCamera;
}
