/*
 * Holds a DeathType chosen on an object and has no behaviour of its own.
 */
using UnityEngine;

public enum DeathType
{
    PLAYER,CORPSES,EXPLOSION,normal
}

public class PlayerSpecialDeath : MonoBehaviour
{
    public DeathType deathType;
}
