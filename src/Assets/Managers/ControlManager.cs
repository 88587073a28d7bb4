/*
 * Loads key bindings, gamepad axes, language and mixer volumes from Settings.ini under
 * Application.dataPath on the first instance's Awake, keeps that instance across scenes and
 * exposes it through the static controlManager. Each setting falls back to its default when
 * missing or unparsable. Gameplay code asks the GetKey methods, which read keyboard keys or
 * gamepad axes and buttons depending on inputTypeIsKeyboard, and most return false while
 * Manager.isPlayerLocked is set. SaveIni writes the live values back through the same IniParser,
 * so Awake must have run first.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Audio;

public class ControlManager : MonoBehaviour
{
    /// <summary>
    /// The single kept instance, set in Awake; other code reaches the settings through it.
    /// </summary>
    public static ControlManager controlManager;
    /// <summary>
    /// Becomes true only at the end of Awake, after every setting has been read and applied.
    /// </summary>
    public bool isLoaded;
    public AudioMixer masterMixer;

    //Keyboard
    public KeyCode Up, Down, Left, Right, Jump, Fire, Stop, SwitchWeapon;
    /// <summary>
    /// Each Temp copy starts equal to its live binding in Awake; the copy of Left is named
    /// BackwardTemp.
    /// </summary>
    public KeyCode UpTemp, DownTemp, BackwardTemp, RightTemp, JumpTemp, FireTemp, StopTemp, SwitchWeaponTemp;

    //Gamepad
    public string JoystickUp, JoystickDown, JoystickLeft, JoystickRight;
    public string JoystickUpTemp, JoystickDownTemp, JoystickLeftTemp, JoystickRightTemp;
    public KeyCode JoystickJump, JoystickFire, JoystickStop, JoystickStart, JoystickSwitchWeapon;
    public KeyCode JoystickJumpTemp, JoystickFireTemp, JoystickStopTemp, JoystickStartTemp, JoystickSwitchWeaponTemp;
    public bool inverseX, inverseY, inverseXTemp, inverseYTemp;

    public bool inputTypeIsKeyboard, inputTypeIsKeyboardTemp;
    public string language;
    /// <summary>
    /// When set, GetKeyRight reports true whatever the input and even while the player is locked.
    /// </summary>
    public bool isKeyRightEmulated;

    private IniParser iniParser;
    /// <summary>
    /// An axis must pass 0.5 from centre to count as pressed: a raw 0.4 reads as released and 0.6
    /// as held.
    /// </summary>
    private const float axisThreshold = 0.5f;

    private void Awake()
    {
        // A second instance destroys its own object and returns before reading anything, so the
        // first instance keeps its values.
        if (controlManager == null)
        {
            controlManager = this; //making the only instance
        }
        else if (controlManager != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        // The parser sits on this same object, so it lives as long as the manager; Load has to run
        // before any Get below.
        iniParser = gameObject.AddComponent<IniParser>();
        iniParser.Load(Application.dataPath + "/Settings.ini");

        // Each chained assignment gives the live binding and its Temp copy the same value.
        Up = UpTemp = ReadKey("Keyboard", "Up", KeyCode.W);
        Down = DownTemp = ReadKey("Keyboard", "Down", KeyCode.S);
        Left = BackwardTemp = ReadKey("Keyboard", "Left", KeyCode.A);
        Right = RightTemp = ReadKey("Keyboard", "Right", KeyCode.D);
        Jump = JumpTemp = ReadKey("Keyboard", "Jump", KeyCode.Space);
        Fire = FireTemp = ReadKey("Keyboard", "Fire", KeyCode.L);
        Stop = StopTemp = ReadKey("Keyboard", "Stop", KeyCode.LeftControl);
        SwitchWeapon = SwitchWeaponTemp = ReadKey("Keyboard", "SwitchWeapon", KeyCode.F);

        // Gamepad directions are kept as raw axis-name strings and are not parsed; only the
        // buttons go through ReadKey.
        JoystickUp = JoystickUpTemp = iniParser.Get("Gamepad", "Up", "Axis7");
        JoystickDown = JoystickDownTemp = iniParser.Get("Gamepad", "Down", "Axis7");
        JoystickLeft = JoystickLeftTemp = iniParser.Get("Gamepad", "Left", "Axis6");
        JoystickRight = JoystickRightTemp = iniParser.Get("Gamepad", "Right", "Axis6");
        JoystickJump = JoystickJumpTemp = ReadKey("Gamepad", "Jump", KeyCode.JoystickButton0);
        JoystickFire = JoystickFireTemp = ReadKey("Gamepad", "Fire", KeyCode.JoystickButton2);
        JoystickStop = JoystickStopTemp = ReadKey("Gamepad", "Stop", KeyCode.JoystickButton4);
        JoystickStart = JoystickStartTemp = ReadKey("Gamepad", "Start", KeyCode.JoystickButton7);
        JoystickSwitchWeapon = JoystickSwitchWeaponTemp = ReadKey("Gamepad", "SwitchWeapon", KeyCode.JoystickButton5);
        inverseX = inverseXTemp = ReadBool("Gamepad", "InverseX", false);
        inverseY = inverseYTemp = ReadBool("Gamepad", "InverseY", false);

        inputTypeIsKeyboard = inputTypeIsKeyboardTemp = ReadBool("Settings", "InputTypeIsKeyboard", true);
        language = iniParser.Get("Settings", "Language", "English");
        // Volumes are stored in the mixer's parameters, and SaveIni reads them back from the
        // mixer, so the mixer holds them between load and save.
        masterMixer.SetFloat("SfxVolume", ReadFloat("Settings", "SfxVolume", -6));
        masterMixer.SetFloat("MusicVolume", ReadFloat("Settings", "MusicVolume", -6));

        isLoaded = true;
        Debug.Log("Settings loaded");
    }

    private KeyCode ReadKey(string _section, string _key, KeyCode _default)
    {
        KeyCode result;
        // A missing key comes back as "", which fails to parse and gives the default.
        // Enum.TryParse also accepts a number, so "32" parses as well as a key name.
        return Enum.TryParse(iniParser.Get(_section, _key, ""), out result) ? result : _default;
    }

    private bool ReadBool(string _section, string _key, bool _default)
    {
        bool result;
        // bool.TryParse ignores case, so the "True" and "False" that SaveIni writes read back
        // correctly.
        return bool.TryParse(iniParser.Get(_section, _key, ""), out result) ? result : _default;
    }

    private float ReadFloat(string _section, string _key, float _default)
    {
        float result;
        // The invariant culture makes "-6.5" parse with a dot on any system locale, matching the
        // invariant ToString used in SaveIni.
        return float.TryParse(iniParser.Get(_section, _key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : _default;
    }

    public void SaveIni()
    {
        // Writes every value Awake reads under the same section and key; KeyCode.ToString gives
        // the enum name that ReadKey parses back.
        iniParser.Set("Keyboard", "Up", Up.ToString());
        iniParser.Set("Keyboard", "Down", Down.ToString());
        iniParser.Set("Keyboard", "Left", Left.ToString());
        iniParser.Set("Keyboard", "Right", Right.ToString());
        iniParser.Set("Keyboard", "Jump", Jump.ToString());
        iniParser.Set("Keyboard", "Fire", Fire.ToString());
        iniParser.Set("Keyboard", "Stop", Stop.ToString());
        iniParser.Set("Keyboard", "SwitchWeapon", SwitchWeapon.ToString());

        iniParser.Set("Gamepad", "Up", JoystickUp);
        iniParser.Set("Gamepad", "Down", JoystickDown);
        iniParser.Set("Gamepad", "Left", JoystickLeft);
        iniParser.Set("Gamepad", "Right", JoystickRight);
        iniParser.Set("Gamepad", "Jump", JoystickJump.ToString());
        iniParser.Set("Gamepad", "Fire", JoystickFire.ToString());
        iniParser.Set("Gamepad", "Stop", JoystickStop.ToString());
        iniParser.Set("Gamepad", "Start", JoystickStart.ToString());
        iniParser.Set("Gamepad", "SwitchWeapon", JoystickSwitchWeapon.ToString());
        iniParser.Set("Gamepad", "InverseX", inverseX.ToString());
        iniParser.Set("Gamepad", "InverseY", inverseY.ToString());

        float sfxVolume, musicVolume;
        masterMixer.GetFloat("SfxVolume", out sfxVolume);
        masterMixer.GetFloat("MusicVolume", out musicVolume);
        iniParser.Set("Settings", "InputTypeIsKeyboard", inputTypeIsKeyboard.ToString());
        iniParser.Set("Settings", "Language", language);
        iniParser.Set("Settings", "SfxVolume", sfxVolume.ToString(CultureInfo.InvariantCulture));
        iniParser.Set("Settings", "MusicVolume", musicVolume.ToString(CultureInfo.InvariantCulture));

        iniParser.Save();
        Debug.Log("Settings saved");
    }

    //Gamepad axes: right and up are the positive side of their axis, left and down the negative one
    private float GetAxis(string _axisName, bool _inverse)
    {
        // Raw value with no smoothing; inverting flips its sign, so a raw 0.8 on an inverted X
        // axis becomes -0.8 and reads as Left rather than Right.
        float value = Input.GetAxisRaw(_axisName);
        return _inverse ? -value : value;
    }

    public bool GetKeyRight()
    {
        // Emulation is checked before the lock, so an emulated right press gets through while the
        // player is locked.
        if (isKeyRightEmulated)
            return true;
        if (Manager.isPlayerLocked)
            return false;
        // Keyboard: the key is held; gamepad: the axis is past +0.5.
        return inputTypeIsKeyboard ? Input.GetKey(Right) : GetAxis(JoystickRight, inverseX) > axisThreshold;
    }

    public bool GetKeyLeft()
    {
        if (Manager.isPlayerLocked)
            return false;
        return inputTypeIsKeyboard ? Input.GetKey(Left) : GetAxis(JoystickLeft, inverseX) < -axisThreshold;
    }

    public bool GetKeyUp()
    {
        if (Manager.isPlayerLocked)
            return false;
        return inputTypeIsKeyboard ? Input.GetKey(Up) : GetAxis(JoystickUp, inverseY) > axisThreshold;
    }

    public bool GetKeyDown()
    {
        if (Manager.isPlayerLocked)
            return false;
        return inputTypeIsKeyboard ? Input.GetKey(Down) : GetAxis(JoystickDown, inverseY) < -axisThreshold;
    }

    public bool GetKeyJump()
    {
        if (Manager.isPlayerLocked)
            return false;
        return Input.GetKey(inputTypeIsKeyboard ? Jump : JoystickJump);
    }

    public bool GetKeyFire()
    {
        if (Manager.isPlayerLocked)
            return false;
        return Input.GetKey(inputTypeIsKeyboard ? Fire : JoystickFire);
    }

    /// <summary>
    /// True only on the frame the button goes down, and it has no lock check, so it works while the
    /// player is locked.
    /// </summary>
    public bool GetKeyFireDown()
    {
        return Input.GetKeyDown(inputTypeIsKeyboard ? Fire : JoystickFire);
    }

    public bool GetKeyStop()
    {
        if (Manager.isPlayerLocked)
            return false;
        return Input.GetKey(inputTypeIsKeyboard ? Stop : JoystickStop);
    }

    public bool GetKeyStart()
    {
        // Keyboard Start is always Escape and cannot be rebound; on the gamepad it is
        // JoystickStart. There is no lock check.
        return Input.GetKeyDown(inputTypeIsKeyboard ? KeyCode.Escape : JoystickStart);
    }
}
