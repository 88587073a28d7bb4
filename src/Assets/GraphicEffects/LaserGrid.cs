/*
 * Holds an inspector list of laser objects and has no behavior of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserGrid : MonoBehaviour
{
    public List<GameObject> listOfLasers;


    private void Start()
    {
    }
}
