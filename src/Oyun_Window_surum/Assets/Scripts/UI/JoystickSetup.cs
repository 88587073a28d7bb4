/*
 * Runs the joystick binding menu by editing the pending Temp bindings on
 * ControlManager.controlManager; only ApplySettings copies them into the live bindings and calls
 * SaveIni. A UI button first passes its label through SendText, then calls StartBindingButton for
 * a button or StartBindingAxes for a direction. Update polls Input each frame until a joystick
 * button or a changed axis turns up, or until Escape or a left click cancels. The settingsApplied
 * flag records unapplied edits, and BackToMainMenu uses it to either leave at once or open the
 * confirm dialog. That dialog ends in BackToMainMenuApplied or BackToMainMenuUnapplied.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

#pragma warning disable 4014

public class JoystickSetup : MonoBehaviour
{
    public Button button;
    /// <summary>
    /// Localized prompt put on a label while a capture is open. It is reloaded in Start and
    /// OnEnable, so a language change shows when the menu is enabled again.
    /// </summary>
    public string pressKey;
    /// <summary>
    /// Mirror the inversion flags; NameButtons sets them from the live values and SetDefaultKeys
    /// clears them.
    /// </summary>
    public Toggle toggleX,toggleY;
    /// <summary>
    /// menuHolder is shown when this menu is left, confirmChangesMenu is the dialog for unapplied
    /// edits, and keyboardMenu carries a MenuScript and is opened by SwitchToKeyboard.
    /// </summary>
    public GameObject menuHolder, confirmChangesMenu, keyboardMenu;
    /// <summary>
    /// Objects given selection focus after each menu switch, so gamepad navigation has a starting
    /// point.
    /// </summary>
    public GameObject defaultSelectedButtonKeyboard, defaultSelectedButtonMenu, defaultSelectedButtonDialog, defaultSelectedApply;
    private Event keyEvent;
    /// <summary>
    /// Label of the entry being rebound, set by SendText. The capture, cancel and bind code all
    /// write to it, so SendText must run before them or they throw NullReferenceException.
    /// </summary>
    private Text buttonText;
    /// <summary>
    /// Last captured joystick button: GetJostickButton writes it, and CheckIfKeyAlreadyInUse and
    /// the assignment read it.
    /// </summary>
    private KeyCode newKey;
    private bool waitingForKey;
    /// <summary>
    /// Root of this menu. Its direct children are matched by name to find their labels, and its
    /// active state gates the Start shortcut in Update.
    /// </summary>
    public Transform currentMenu;
    /// <summary>
    /// False once any pending edit exists, true after apply or discard. Awake starts it true so
    /// leaving an untouched menu skips the dialog.
    /// </summary>
    public bool settingsApplied;
    /// <summary>
    /// Label text saved before the prompt replaced it, put back when a capture is cancelled.
    /// </summary>
    private string lastButtonText;
    /// <summary>
    /// Binding being captured: "jump", "fire", "start", "stop" or "switchWeapon" for buttons, and
    /// "up", "down", "left" or "right" for axes.
    /// </summary>
    private string buttonListeningName;
    private bool incorrectSettings;
    /// <summary>
    /// Set when a button capture starts and cleared at the end of every Update. This keeps the
    /// joystick press that opened the capture from being bound in that same frame.
    /// </summary>
    private bool waitOneUpdate;
    private bool waitingForAxis;
    /// <summary>
    /// Baseline axis readings indexed by axis number. Only indices 3 to 28 are filled, which is why
    /// the array has 29 slots.
    /// </summary>
    public float[] rawAxisValues;

    private void Awake()
    {
        settingsApplied = true;
        Debug.Log("JoystickSetup");
    }

    void Start()
    {
        // The prompt must be loaded before any capture writes it into a label.
        pressKey = Languages.instance.GetLocalizedValue("PressKey");
        waitingForKey = false;
        // Fills the labels and resyncs the Temp values from the live ones, so the menu opens with
        // nothing pending.
        NameButtons();
    }

    private void OnEnable()
    {
        // OnEnable also runs before Start on the first enable, so Languages.instance must already
        // exist at that point.
        pressKey = Languages.instance.GetLocalizedValue("PressKey");
    }

    /// <summary>
    /// Discards pending edits: copies every live binding, the input type and both inversion flags
    /// into their Temp fields, then redraws labels and toggles from the live values. It leaves
    /// settingsApplied as it is.
    /// </summary>
    public void SetTempControls()
    {
        ControlManager.controlManager.JoystickFireTemp = ControlManager.controlManager.JoystickFire;
        ControlManager.controlManager.JoystickJumpTemp = ControlManager.controlManager.JoystickJump;
        ControlManager.controlManager.JoystickLeftTemp = ControlManager.controlManager.JoystickLeft;
        ControlManager.controlManager.JoystickRightTemp = ControlManager.controlManager.JoystickRight;
        ControlManager.controlManager.JoystickUpTemp = ControlManager.controlManager.JoystickUp;
        ControlManager.controlManager.JoystickDownTemp = ControlManager.controlManager.JoystickDown;
        ControlManager.controlManager.JoystickStartTemp = ControlManager.controlManager.JoystickStart;
        ControlManager.controlManager.JoystickStopTemp = ControlManager.controlManager.JoystickStop;
        ControlManager.controlManager.JoystickSwitchWeaponTemp = ControlManager.controlManager.JoystickSwitchWeapon;
        ControlManager.controlManager.inputTypeIsKeyboardTemp = ControlManager.controlManager.inputTypeIsKeyboard;
        ControlManager.controlManager.inverseXTemp = ControlManager.controlManager.inverseX;
        ControlManager.controlManager.inverseYTemp = ControlManager.controlManager.inverseY;
        NameButtons();
    }
    public void BackToMainMenu()
    {
        // Open captures are closed first so the label does not keep showing the prompt.
        if (waitingForKey)
        {
            buttonText.text = lastButtonText;
            waitingForKey = false;
        }
        if (waitingForAxis)
        {
            buttonText.text = lastButtonText;
            waitingForAxis = false;
        }
        // Unapplied edits send the player to the confirm dialog instead of the main menu.
        if (settingsApplied)
        {
            currentMenu.gameObject.SetActive(false);
            menuHolder.SetActive(true);
            // The selection is cleared first because EventSystem ignores a call that selects the
            // object already selected. The second call then always lands as a fresh selection.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButtonMenu);
        }
        else
        {
            confirmChangesMenu.SetActive(true);
            currentMenu.gameObject.SetActive(false);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButtonDialog);
        }
    }

    /// <summary>
    /// Discard choice of the confirm dialog: returns to the main menu and copies the live bindings
    /// back into Temp, like SetTempControls but without redrawing labels.
    /// </summary>
    public void BackToMainMenuUnapplied()
    {
        settingsApplied = true;
        currentMenu.gameObject.SetActive(false);
        menuHolder.SetActive(true);
        confirmChangesMenu.SetActive(false);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedButtonMenu);
        ControlManager.controlManager.JoystickFireTemp = ControlManager.controlManager.JoystickFire;
        ControlManager.controlManager.JoystickJumpTemp = ControlManager.controlManager.JoystickJump;
        ControlManager.controlManager.JoystickLeftTemp = ControlManager.controlManager.JoystickLeft;
        ControlManager.controlManager.JoystickRightTemp = ControlManager.controlManager.JoystickRight;
        ControlManager.controlManager.JoystickUpTemp = ControlManager.controlManager.JoystickUp;
        ControlManager.controlManager.JoystickDownTemp = ControlManager.controlManager.JoystickDown;
        ControlManager.controlManager.JoystickStartTemp = ControlManager.controlManager.JoystickStart;
        ControlManager.controlManager.JoystickStopTemp = ControlManager.controlManager.JoystickStop;
        ControlManager.controlManager.JoystickSwitchWeaponTemp = ControlManager.controlManager.JoystickSwitchWeapon;
        ControlManager.controlManager.inputTypeIsKeyboardTemp = ControlManager.controlManager.inputTypeIsKeyboard;
        ControlManager.controlManager.inverseYTemp = ControlManager.controlManager.inverseY;
        ControlManager.controlManager.inverseXTemp = ControlManager.controlManager.inverseX;
    }

    /// <summary>
    /// Apply choice of the confirm dialog: commits the pending edits, then returns to the main
    /// menu.
    /// </summary>
    public void BackToMainMenuApplied()
    {
        settingsApplied = true;
        currentMenu.gameObject.SetActive(false);
        menuHolder.SetActive(true);
        confirmChangesMenu.SetActive(false);
        // ApplySettings moves focus to defaultSelectedApply, so the two selection calls must come
        // after it to leave focus on the main menu's button.
        ApplySettings();
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedButtonMenu);
    }

    /// <summary>
    /// Writes the default bindings into Temp only; nothing live changes until ApplySettings. Up and
    /// down both get "Axis7", and left and right both get "Axis6", so each pair stores one axis
    /// name.
    /// </summary>
    public void SetDefaultKeys()
    {
        settingsApplied = false;
        ControlManager.controlManager.JoystickJumpTemp = KeyCode.JoystickButton0;
        ControlManager.controlManager.JoystickFireTemp = KeyCode.JoystickButton2;
        ControlManager.controlManager.JoystickStartTemp = KeyCode.JoystickButton7;
        ControlManager.controlManager.JoystickStopTemp = KeyCode.JoystickButton4;
        ControlManager.controlManager.JoystickSwitchWeaponTemp = KeyCode.JoystickButton5;
        ControlManager.controlManager.JoystickUpTemp = "Axis7";
        ControlManager.controlManager.JoystickDownTemp = "Axis7";
        ControlManager.controlManager.JoystickLeftTemp = "Axis6";
        ControlManager.controlManager.JoystickRightTemp = "Axis6";
        ControlManager.controlManager.inverseYTemp = false;
        ControlManager.controlManager.inverseXTemp = false;
        toggleX.isOn = false;
        toggleY.isOn = false;
        // Each child whose name matches exactly has its first Text, found by
        // GetComponentInChildren, set to the new value. Children with other names are left alone.
        for(int i = 0; i < currentMenu.childCount; i++)
        {
            if(currentMenu.GetChild(i).name == "JumpKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickJumpTemp.ToString();
            }
            else if (currentMenu.GetChild(i).name == "FireKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickFireTemp.ToString();
            }
            else if (currentMenu.GetChild(i).name == "UpKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickUpTemp;
            }
            else if (currentMenu.GetChild(i).name == "DownKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickDownTemp;
            }
            else if (currentMenu.GetChild(i).name == "LeftKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickLeftTemp;
            }
            else if (currentMenu.GetChild(i).name == "RightKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickRightTemp;
            }
            else if (currentMenu.GetChild(i).name == "StartKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickStartTemp.ToString();
            }
            else if (currentMenu.GetChild(i).name == "StopKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickStopTemp.ToString();
            }
            else if (currentMenu.GetChild(i).name == "SwitchWeaponKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickSwitchWeaponTemp.ToString();
            }
        }
    }

    /// <summary>
    /// Draws labels from the live bindings, not from Temp, and then overwrites Temp with the live
    /// values. Any pending edit is lost, so this suits opening the menu rather than redrawing
    /// mid-edit.
    /// </summary>
    public void NameButtons()
    {
        for (int i = 0; i < currentMenu.childCount; i++)
        {
            if (currentMenu.GetChild(i).name == "JumpKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickJump.ToString();
            }
            else if (currentMenu.GetChild(i).name == "FireKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickFire.ToString();
            }
            else if (currentMenu.GetChild(i).name == "UpKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickUp;
            }
            else if (currentMenu.GetChild(i).name == "DownKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickDown;
            }
            else if (currentMenu.GetChild(i).name == "LeftKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickLeft;
            }
            else if (currentMenu.GetChild(i).name == "RightKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickRight;
            }
            else if (currentMenu.GetChild(i).name == "StartKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickStart.ToString();
            }
            else if (currentMenu.GetChild(i).name == "StopKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickStop.ToString();
            }
            else if (currentMenu.GetChild(i).name == "SwitchWeaponKey")
            {
                currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JoystickSwitchWeapon.ToString();
            }
        }
        ControlManager.controlManager.JoystickStopTemp = ControlManager.controlManager.JoystickStop;
        ControlManager.controlManager.JoystickSwitchWeaponTemp = ControlManager.controlManager.JoystickSwitchWeapon;
        ControlManager.controlManager.JoystickStartTemp = ControlManager.controlManager.JoystickStart;
        ControlManager.controlManager.JoystickFireTemp = ControlManager.controlManager.JoystickFire;
        ControlManager.controlManager.JoystickJumpTemp = ControlManager.controlManager.JoystickJump;
        ControlManager.controlManager.JoystickUpTemp = ControlManager.controlManager.JoystickUp;
        ControlManager.controlManager.JoystickDownTemp = ControlManager.controlManager.JoystickDown;
        ControlManager.controlManager.JoystickLeftTemp = ControlManager.controlManager.JoystickLeft;
        ControlManager.controlManager.JoystickRightTemp = ControlManager.controlManager.JoystickRight;
        ControlManager.controlManager.inverseYTemp = ControlManager.controlManager.inverseY;
        ControlManager.controlManager.inverseXTemp = ControlManager.controlManager.inverseX;
        // The toggles follow the live inversion flags, matching the Temp flags just reset above.
        toggleX.isOn = ControlManager.controlManager.inverseX;
        toggleY.isOn = ControlManager.controlManager.inverseY;
    }

    /// <summary>
    /// Commits the pending state: it copies Temp into live, copies live back into Temp so both
    /// match, copies the input type and inversion flags, then calls SaveIni. Focus moves to
    /// defaultSelectedApply.
    /// </summary>
    public void ApplySettings()
    {
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedApply);
        settingsApplied = true;
        ControlManager.controlManager.JoystickFire = ControlManager.controlManager.JoystickFireTemp;
        ControlManager.controlManager.JoystickStop = ControlManager.controlManager.JoystickStopTemp;
        ControlManager.controlManager.JoystickSwitchWeapon = ControlManager.controlManager.JoystickSwitchWeaponTemp;
        ControlManager.controlManager.JoystickJump = ControlManager.controlManager.JoystickJumpTemp;
        ControlManager.controlManager.JoystickUp = ControlManager.controlManager.JoystickUpTemp;
        ControlManager.controlManager.JoystickDown = ControlManager.controlManager.JoystickDownTemp;
        ControlManager.controlManager.JoystickLeft = ControlManager.controlManager.JoystickLeftTemp;
        ControlManager.controlManager.JoystickRight = ControlManager.controlManager.JoystickRightTemp;
        ControlManager.controlManager.JoystickStart = ControlManager.controlManager.JoystickStartTemp;
        ControlManager.controlManager.JoystickFireTemp = ControlManager.controlManager.JoystickFire;
        ControlManager.controlManager.JoystickStopTemp = ControlManager.controlManager.JoystickStop;
        ControlManager.controlManager.JoystickSwitchWeaponTemp = ControlManager.controlManager.JoystickSwitchWeapon;
        ControlManager.controlManager.JoystickJumpTemp = ControlManager.controlManager.JoystickJump;
        ControlManager.controlManager.JoystickUpTemp = ControlManager.controlManager.JoystickUp;
        ControlManager.controlManager.JoystickDownTemp = ControlManager.controlManager.JoystickDown;
        ControlManager.controlManager.JoystickLeftTemp = ControlManager.controlManager.JoystickLeft;
        ControlManager.controlManager.JoystickRightTemp = ControlManager.controlManager.JoystickRight;
        ControlManager.controlManager.JoystickStartTemp = ControlManager.controlManager.JoystickStart;
        ControlManager.controlManager.inputTypeIsKeyboard = ControlManager.controlManager.inputTypeIsKeyboardTemp;
        ControlManager.controlManager.inverseY = ControlManager.controlManager.inverseYTemp;
        ControlManager.controlManager.inverseX = ControlManager.controlManager.inverseXTemp;
        ControlManager.controlManager.SaveIni();
    }

    /// <summary>
    /// Toggle handler: only the Temp flag changes. The menu is marked unapplied even when the new
    /// value equals the live one.
    /// </summary>
    public void SetXIversion(bool _toggleValue)
    {
        ControlManager.controlManager.inverseXTemp = _toggleValue;
        settingsApplied = false;
        Debug.Log("11111");
    }

    /// <summary>
    /// Same as SetXIversion for the vertical flag.
    /// </summary>
    public void SetYIversion(bool _toggleValue)
    {
        ControlManager.controlManager.inverseYTemp = _toggleValue;
        settingsApplied = false;
        Debug.Log("11111");
    }

    /// <summary>
    /// Ignored while a button capture is already open. It does not check waitingForAxis.
    /// </summary>
    public void StartBindingButton(string _name)
    {
        if (waitingForKey == false)
        {
            waitingForKey = true;
            // Skips capture in this frame, so the press that clicked the entry is not taken as the
            // new binding.
            waitOneUpdate = true;
            buttonListeningName = _name;
            // Saved so Escape, a click or CancelWaitingKey can put the old label back.
            lastButtonText = buttonText.text;
            buttonText.text = pressKey;
        }
    }

    /// <summary>
    /// Closes whichever capture is open and restores the saved label. Calling it with no capture
    /// open does nothing.
    /// </summary>
    public void CancelWaitingKey()
    {
        if (waitingForKey == true)
        {
            buttonText.text = lastButtonText;
            waitingForKey = false;
        }
        if (waitingForAxis == true)
        {
            buttonText.text = lastButtonText;
            waitingForAxis = false;
        }
    }

    void Update()
    {
        // The Start shortcut leaves only while this menu is visible and no capture is open. During
        // a capture that same button can be bound instead.
        if (ControlManager.controlManager.GetKeyStart() && currentMenu.gameObject.activeSelf == true && waitingForKey == false && waitingForAxis == false)
        {
            BackToMainMenu();
        }
        if (waitingForKey == true)
        {
            // Escape or a left mouse click cancels the capture and keeps the old binding.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0))
            {
                buttonText.text = lastButtonText;
                waitingForKey = false;
            }
            // GetJostickButton runs only when some joystick button 0 to 19 went down this frame
            // and the capture did not begin this frame.
            if (ListenForJoystickButton() && !waitOneUpdate)
            {
                GetJostickButton(buttonListeningName);
            }
        }
        if (waitingForAxis == true)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0))
            {
                buttonText.text = lastButtonText;
                waitingForAxis = false;
            }
            // Polled every frame while waiting. The snapshot comes from StartBindingAxes, so an
            // axis counts only once it moves away from the value it had then.
            BindAxes(buttonListeningName);
        }
        // Reset on every frame, so the one-frame skip never lasts beyond a single Update.
        waitOneUpdate = false;
    }

    /// <summary>
    /// Starting again while an axis capture is open first cancels it, restoring that label. The new
    /// capture then takes a fresh baseline.
    /// </summary>
    public void StartBindingAxes(string _name)
    {
        if (waitingForAxis == true)
        {
            CancelWaitingKey();
        }
        buttonListeningName = _name;
        lastButtonText = buttonText.text;
        buttonText.text = pressKey;
        // Input.GetAxisRaw throws ArgumentException for an axis name that is not defined in the
        // Input Manager, so "Axis3" to "Axis28" must all exist there.
        rawAxisValues = new float[29];
        for (int i = 3; i <= 28; i++)
        {
            rawAxisValues[i] = Input.GetAxisRaw("Axis" + i);
        }
        waitingForAxis = true;
    }

    /// <summary>
    /// Binds the lowest axis index, counting from 3, whose raw reading differs from the snapshot.
    /// For example, with Axis7 snapshotted at 0, pressing the d-pad so Axis7 reads 1 while
    /// listening for "up" sets JoystickUpTemp to "Axis7". Only the axis name is stored, not the
    /// sign of the movement. The comparison is exact, so any small drift also counts.
    /// </summary>
    private void BindAxes(string _keyName)
    {
        for (int i = 3; i <= 28; i++)
        {
            if (rawAxisValues[i] != Input.GetAxisRaw("Axis" + i))
            {
                if(_keyName == "up")
                {
                    ControlManager.controlManager.JoystickUpTemp = "Axis" + i;
                    buttonText.text = ControlManager.controlManager.JoystickUpTemp;
                    waitingForAxis = false;
                    settingsApplied = false;
                }
                else if(_keyName == "down")
                {
                    ControlManager.controlManager.JoystickDownTemp = "Axis" + i;
                    buttonText.text = ControlManager.controlManager.JoystickDownTemp;
                    waitingForAxis = false;
                    settingsApplied = false;
                }
                else if (_keyName == "left")
                {
                    ControlManager.controlManager.JoystickLeftTemp = "Axis" + i;
                    buttonText.text = ControlManager.controlManager.JoystickLeftTemp;
                    waitingForAxis = false;
                    settingsApplied = false;
                }
                else if (_keyName == "right")
                {
                    ControlManager.controlManager.JoystickRightTemp = "Axis" + i;
                    buttonText.text = ControlManager.controlManager.JoystickRightTemp;
                    waitingForAxis = false;
                    settingsApplied = false;
                }
                // Only the first changed axis is used in a frame. For a name other than the four
                // handled here, the capture stays open.
                break;
            }
        }
    }

    /// <summary>
    /// True when any of "joystick button 0" to "joystick button 19" went down this frame; these
    /// names cover buttons on any connected joystick.
    /// </summary>
    private bool ListenForJoystickButton()
    {
        for (int i = 0; i < 20; i++)
        {
            if (Input.GetKeyDown("joystick button " + i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Every button is tested without else, so if several go down in the same frame the highest
    /// index wins. Clearing waitingForKey is what marks a button as caught.
    /// </summary>
    private void GetJostickButton(string keyName)
    {

        if (Input.GetKeyDown("joystick button 0"))
        {
            newKey = KeyCode.JoystickButton0;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 1"))
        {
            newKey = KeyCode.JoystickButton1;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 2"))
        {
            newKey = KeyCode.JoystickButton2;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 3"))
        {
            newKey = KeyCode.JoystickButton3;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 4"))
        {
            newKey = KeyCode.JoystickButton4;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 5"))
        {
            newKey = KeyCode.JoystickButton5;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 6"))
        {
            newKey = KeyCode.JoystickButton6;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 7"))
        {
            newKey = KeyCode.JoystickButton7;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 8"))
        {
            newKey = KeyCode.JoystickButton8;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 9"))
        {
            newKey = KeyCode.JoystickButton9;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 10"))
        {
            newKey = KeyCode.JoystickButton10;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 11"))
        {
            newKey = KeyCode.JoystickButton11;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 12"))
        {
            newKey = KeyCode.JoystickButton12;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 13"))
        {
            newKey = KeyCode.JoystickButton13;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 14"))
        {
            newKey = KeyCode.JoystickButton14;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 15"))
        {
            newKey = KeyCode.JoystickButton15;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 16"))
        {
            newKey = KeyCode.JoystickButton16;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 17"))
        {
            newKey = KeyCode.JoystickButton17;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 18"))
        {
            newKey = KeyCode.JoystickButton18;
            waitingForKey = false;
        }
        if (Input.GetKeyDown("joystick button 19"))
        {
            newKey = KeyCode.JoystickButton19;
            waitingForKey = false;
        }

        if (waitingForKey == false)
        {
            settingsApplied = false;
            // Runs before the assignment, so an older jump or fire binding that used the same
            // button is cleared first.
            CheckIfKeyAlreadyInUse(keyName);
            if (keyName == "jump")
            {
                ControlManager.controlManager.JoystickJumpTemp = newKey;
                buttonText.text = ControlManager.controlManager.JoystickJumpTemp.ToString();
            }
            else if (keyName == "fire")
            {
                ControlManager.controlManager.JoystickFireTemp = newKey;
                buttonText.text = ControlManager.controlManager.JoystickFireTemp.ToString();
            }
            else if (keyName == "start")
            {
                ControlManager.controlManager.JoystickStartTemp = newKey;
                buttonText.text = ControlManager.controlManager.JoystickStartTemp.ToString();
            }
            else if (keyName == "stop")
            {
                ControlManager.controlManager.JoystickStopTemp = newKey;
                buttonText.text = ControlManager.controlManager.JoystickStopTemp.ToString();
            }
            else if (keyName == "switchWeapon")
            {
                ControlManager.controlManager.JoystickSwitchWeaponTemp = newKey;
                buttonText.text = ControlManager.controlManager.JoystickSwitchWeaponTemp.ToString();
            }
        }
    }

    /// <summary>
    /// Opens the keyboard binding menu in place of this one. The change of input type is held only
    /// in inputTypeIsKeyboardTemp, so the keyboard menu's MenuScript is marked as having unapplied
    /// changes.
    /// </summary>
    public void SwitchToKeyboard()
    {
        keyboardMenu.SetActive(true);
        keyboardMenu.GetComponent<MenuScript>().settingsApplied = false;
        ControlManager.controlManager.inputTypeIsKeyboardTemp = true;
        currentMenu.gameObject.SetActive(false);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedButtonKeyboard);
    }

    /// <summary>
    /// Must be called before a capture starts, since every capture path reads and writes this
    /// label.
    /// </summary>
    public void SendText(Text text)
    {
        buttonText = text;
    }

    /// <summary>
    /// True when the pending fire or jump binding is KeyCode.None, which is the state
    /// CheckIfKeyAlreadyInUse can leave behind. KeyBindingWarningTextJoystick polls it every frame.
    /// </summary>
    public bool CheckIfHasUnassignedKeys()
    {
        if (ControlManager.controlManager.JoystickFireTemp == KeyCode.None)
            return true;
        if (ControlManager.controlManager.JoystickJumpTemp == KeyCode.None)
            return true;
        return false;
    }

    /// <summary>
    /// Clears any pending jump or fire binding that equals newKey, setting it to KeyCode.None and
    /// its label to "None". For example, with jump on JoystickButton0, binding fire to button 0
    /// empties jump, and CheckIfHasUnassignedKeys then returns true. Start, stop and switch-weapon
    /// are not checked, so they can share a button with other bindings.
    /// </summary>
    private void CheckIfKeyAlreadyInUse(string _keyName)
    {
        for (int i = 0; i < currentMenu.childCount; i++)
        {
            if (currentMenu.GetChild(i).name == "JumpKey")
            {
                if (newKey == ControlManager.controlManager.JoystickJumpTemp)
                {
                    currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
                    ControlManager.controlManager.JoystickJumpTemp = KeyCode.None;
                }
            }
            else if (currentMenu.GetChild(i).name == "FireKey")
            {
                if (newKey == ControlManager.controlManager.JoystickFireTemp)
                {
                    currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
                    ControlManager.controlManager.JoystickFireTemp = KeyCode.None;
                }
            }
        }
    }
}
