/*
 * On Start, makes this object's Animator jump straight to the state named stateName.
 */
using UnityEngine;

public class ElectricAnimOffset : MonoBehaviour
{
    public string stateName;

    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        anim.Play(stateName);
    }
}
