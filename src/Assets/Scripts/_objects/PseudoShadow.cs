/*
 * Sets the alpha of spriteTop's material every frame from the AI_Turret_Round's angleToTarget.
 */
using UnityEngine;

public class PseudoShadow : MonoBehaviour
{
    public SpriteRenderer spriteTop;
    public SpriteRenderer spriteBottom;

    private Color currentColorSpriteTop;
    private Color defaultColorSpriteTop;

    private AI_Turret_Round ai_turret;

	public float angle;

	public float lerpedFloat;

    void Start()
    {
		ai_turret = GetComponent<AI_Turret_Round> ();
    }

	// Update is called once per frame
	void Update()
    {
		angle = ai_turret.angleToTarget;
		// Angles below -45 wrap by 360. For example, 0° gives 0.33 and 180° gives 0.67, while -90°
		// becomes 270° and gives 0.
		if (angle < -45) {
			angle += 360;
		} 

		if (ai_turret.angleToTarget < 90 && ai_turret.angleToTarget > -45) {
			lerpedFloat = Mathf.InverseLerp (-45f, 90, angle);

		} else {
			lerpedFloat = Mathf.InverseLerp (270, 135, angle);
		}

		spriteTop.material.color = new Color(1f,1f,1f,lerpedFloat);
    }
}
