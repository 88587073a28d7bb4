/*
 * Same warning display as KeyBindingWarningText, but driven by JoystickSetup. Every frame it calls
 * CheckIfHasUnassignedKeys, which returns true when the pending jump or fire binding is
 * KeyCode.None. It shows eight labels while that holds and hides them by color otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KeyBindingWarningTextJoystick : MonoBehaviour
{
    public JoystickSetup menuScript;
    public Text warningText0;
    public Text warningText1;
    public Text warningText2;
    public Text warningText3;
    public Text warningText4;
    public Text warningText5;
    public Text warningText6;
    public Text warningText7;
    public Color colorNormal;
    public Color colorMain;
    public Color colorTransparent;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // While a key is unassigned, warningText5 gets colorMain and the rest colorNormal. Once
        // both bindings are set again, all eight become colorTransparent on the next frame.
        if (menuScript.CheckIfHasUnassignedKeys())
        {
            warningText0.color = colorNormal;
            warningText1.color = colorNormal;
            warningText2.color = colorNormal;
            warningText3.color = colorNormal;
            warningText4.color = colorNormal;
            warningText5.color = colorMain;
            warningText6.color = colorNormal;
            warningText7.color = colorNormal;
        }
        else
        {
            warningText0.color = colorTransparent;
            warningText1.color = colorTransparent;
            warningText2.color = colorTransparent;
            warningText3.color = colorTransparent;
            warningText4.color = colorTransparent;
            warningText5.color = colorTransparent;
            warningText6.color = colorTransparent;
            warningText7.color = colorTransparent;
        }
    }
}
