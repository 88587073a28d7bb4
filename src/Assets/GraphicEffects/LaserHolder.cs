/*
 * Keeps its child lasers inactive until the holder becomes visible, then activates them all;
 * DestroySelf lets a child remove the whole holder.
 */
using UnityEngine;

public class LaserHolder : MonoBehaviour
{
    //Lasers Holder Script --//
    public GameObject[] childs;

    // Use this for initialization
    private void Start()
    {
        enabled = false;
        foreach (GameObject go in childs)
        {
            go.SetActive(false);
        }
    }

    private void OnBecameVisible()
    {
        foreach (GameObject go in childs)
        {
            go.SetActive(true);
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
