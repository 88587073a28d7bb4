/*
 * Activates the holder object when this renderer comes into view.
 */
using UnityEngine;

public class InvisGrenadeThrowerHolder : MonoBehaviour
{
    public GameObject holder;

    private void OnBecameVisible()
    {
        holder.SetActive(true);
    }
}
