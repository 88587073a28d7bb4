using UnityEngine;

/// <summary>
/// Swaps the label sprite to the Russian version when that language is active.
/// </summary>
public class LabelLanguageSwitch : MonoBehaviour
{
    //Parameters
    public SpriteRenderer spRenderer; //ref to SL object
    public Sprite rus;

    // Use this for initialization
    private void Start()
    {
        // Any other language keeps the sprite assigned in the scene.
        if (ControlManager.controlManager.language == "Русский")
        {
            spRenderer.sprite = rus;
        }

    }
}
