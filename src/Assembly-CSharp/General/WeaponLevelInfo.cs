/*
 * HUD piece showing the weapon's level pips and a super-weapon bar. SetWeaponLevel colours the
 * level-2 and level-3 images either normal or transparent. Update slides the bar toward its shown
 * x while the static movingOut flag is true, and toward its hidden x otherwise, so other code
 * drives the bar only through that flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponLevelInfo : MonoBehaviour
{
    public RectTransform superWeaponBar;

    public Image level2Image;
    public Image level3Image;
    public Image superWeaponImage;

    public Color normal;
    public Color transparent;

    public Vector2 fullSuperPos;
    public Vector2 emptySuperPos;

    public float speedSuper;

    Vector2 superBarPos;

    public static bool movingOut;

    void MoveSuperBarToShow()
    {
        superBarPos = superWeaponBar.anchoredPosition;
        // The step is speedSuper units per frame and is not scaled by deltaTime; the clamp makes
        // the bar stop exactly on fullSuperPos.x.
        superBarPos.x += speedSuper;
        if (superBarPos.x > fullSuperPos.x)
        {
            superBarPos.x = fullSuperPos.x;
        }
        superWeaponBar.anchoredPosition = superBarPos;
    }

    void MoveSuperBarToHide()
    {
        superBarPos = superWeaponBar.anchoredPosition;
        superBarPos.x -= speedSuper;
        if (superBarPos.x < emptySuperPos.x)
        {
            superBarPos.x = emptySuperPos.x;
        }
        superWeaponBar.anchoredPosition = superBarPos;
    }

    public void SetWeaponLevel(int _level)
    {
        switch (_level)
        {
            case 1:
                level2Image.color = transparent;
                level3Image.color = transparent;
                break;
            case 2:
                level2Image.color = normal;
                level3Image.color = transparent;
                break;
            case 3:
                level2Image.color = normal;
                level3Image.color = normal;
                break;
            // Any level other than 1, 2 or 3 hides both pips, the same as level 1.
            default:
                level2Image.color = transparent;
                level3Image.color = transparent;
                break;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (movingOut) MoveSuperBarToShow();
        else MoveSuperBarToHide();
    }  
}
