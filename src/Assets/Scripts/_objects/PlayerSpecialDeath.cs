using UnityEngine;

public enum DeathType
{
    PLAYER,CORPSES,EXPLOSION
}

public class PlayerSpecialDeath : MonoBehaviour
{
    public DeathType deathType;
}
