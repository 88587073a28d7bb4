/*
 * Sets the "Moving" bool on six wheel animators at once so they start or stop together.
 * AI_Tiger_Crusher uses it when it starts driving and when it dies.
 */
using UnityEngine;

public class AI_Tiger_Wheel_Master : MonoBehaviour
{
    public Animator anim0, anim1, anim2, anim3, anim4, anim5;
     
     public void SetWheelMoving(bool _moving)
    {
        anim0.SetBool("Moving", _moving);
        anim1.SetBool("Moving", _moving);
        anim2.SetBool("Moving", _moving);
        anim3.SetBool("Moving", _moving);
        anim4.SetBool("Moving", _moving);
        anim5.SetBool("Moving", _moving);
    }
}
