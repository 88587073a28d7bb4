/*
 * Registers DestroyAnimation as this object's SpecialDeath delegate in Awake; when called, it
 * places lowGate at the position and rotation of the given object's child named Gate.
 */
using UnityEngine;

public class Spawner_Flyer_1_Destroyer : MonoBehaviour
{

    public GameObject lowGate;

    private void Awake()
    {
        transform.GetComponent<SpecialDeath>().myDelegate = new SpecialDeath.Del(DestroyAnimation);
    }

    public void DestroyAnimation(GameObject _go)
    {
        Instantiate(lowGate, _go.transform.Find("Gate").transform.position, _go.transform.Find("Gate").transform.rotation);
    }
}
