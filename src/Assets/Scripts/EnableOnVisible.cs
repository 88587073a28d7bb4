/*
 * Keeps the listed children inactive from Start until this object's renderer becomes visible to a
 * camera, then activates them all.
 */
using UnityEngine;

public class EnableOnVisible : MonoBehaviour
{
    public GameObject[] childs;
    void Start()
    {
        foreach(GameObject child in childs)
        {
            child.SetActive(false);
        }
    }

    private void OnBecameVisible()
    {
        foreach (GameObject child in childs)
        {
            child.SetActive(true);
        }
    }    
}
