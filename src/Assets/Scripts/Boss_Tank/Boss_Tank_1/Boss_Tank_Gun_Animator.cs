using UnityEngine;

public class Boss_Tank_Gun_Animator : MonoBehaviour
{
    private Animator gun;
    // Start is called before the first frame update
    void Start()
    {
        gun = GetComponent<Animator>();
    }

    /// <summary>
    /// gun is assigned only in Start, so this needs Start to have run first.
    /// </summary>
    public void SetFireFalse()
    {
        gun.SetBool("Fire", false);
    }
}
