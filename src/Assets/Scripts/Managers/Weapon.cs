using UnityEngine;

[System.Serializable]
public class Weapon
{
    //One bullet for each weapon level (1 to 3)
    public GameObject[] bullets;

    //Seconds between shots
    public float rate;
    public float recoilTime;

    public Sprite avatar;
}
