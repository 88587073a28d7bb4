using UnityEngine;

public class KinematicKeeper : MonoBehaviour
{   ///not:calisan projenin icindeki rgbody2d.isKinematic ve velocity fonksiyonlari bunu gerektiriyor animasyon disabled oluyor aksi halde 
    private Rigidbody2D rgbody2D;
    private Vector3 velocity;

    void Awake()
    {
        rgbody2D = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        if (rgbody2D != null)
        {
            // Restores the velocity saved on disable. On the first enable nothing has been saved
            // yet, so it is set to zero.
            rgbody2D.velocity = velocity;
        }
    }

    void OnDisable()
    {
        if (rgbody2D != null)
        {
            velocity = rgbody2D.velocity;
        }
    }
}
