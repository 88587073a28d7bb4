/*
 * Lets the player rebind keyboard controls. Edits go only into ControlManager's Temp fields, and
 * ApplySettings copies them into the live fields and saves them. A rebind runs in the AssignKey
 * coroutine: it shows the localized prompt, WaitForKey polls until OnGUI records a key or the
 * capture is cancelled, then any other action already using that key is cleared and the key is
 * stored. settingsApplied records whether Temp holds unsaved edits, so BackToMainMenu can route
 * through a confirm dialog. The dialog's two buttons end in BackToMainMenuApplied or
 * BackToMainMenuUnapplied. Key labels are found by the names of currentMenu's children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Attached to main menu, to allow player change buttons
/// </summary>
public class MenuScript : MonoBehaviour
{
    public Button button;
    [Header("Text Settings")]
    public string pressKey;
    [Header("Game Objects")]
    public GameObject menuHolder;
    public GameObject confirmChangesMenu;
    public GameObject joystickMenu;
    [Header("Default selected Buttons")]
    public GameObject defaultSelectedButtonGamepad;
    public GameObject defaultSelectedButtonMainMenu;
    public GameObject defaultSelectedButtonDialogWin;
    public GameObject defaultSelectedApply;
    [Header("Other")]
    public Transform currentMenu;

	/// <summary>
	/// Latest GUI event, stored by OnGUI and polled by WaitForKey.
	/// </summary>
	Event keyEvent;
	Text buttonText;
	KeyCode newKey;
	/// <summary>
	/// True from the start of AssignKey until OnGUI records a key, or until AssignKey ends after a
	/// cancel.
	/// </summary>
	bool waitingForKey;
    /// <summary>
    /// False while Temp bindings differ from what was last applied; set false by SetDefaultKeys and
    /// by a successful AssignKey.
    /// </summary>
    public bool settingsApplied;
    string lastButtonText;
    bool incorrectSettings;
    /// <summary>
    /// False while AssignKey runs, which stops Update from leaving the panel in the middle of a
    /// capture.
    /// </summary>
    bool waitingForKeyEnded;
    /// <summary>
    /// Set by CancelWaitingKey or a mouse click to break WaitForKey's loop.
    /// </summary>
    bool cancelInputCheck;

    void Awake()
    {
        // The menu opens with no pending edits.
        settingsApplied = true;
    }

    /// <summary>
    /// NameButtons also copies the live bindings into Temp, so editing starts from the saved state.
    /// </summary>
    void Start() //is used for initialization. It's called on the first frame update that script instance is enabled
    {
        pressKey = Languages.instance.GetLocalizedValue("PressKey");
        waitingForKey = false;
        waitingForKeyEnded = true;
        NameButtons();
    }

    /// <summary>
    /// Re-reads the prompt each time the panel is enabled, so it follows the current language.
    /// </summary>
    void OnEnable()
    {
        pressKey = Languages.instance.GetLocalizedValue("PressKey");
    }
    /// <summary>
    /// Discards pending edits by copying the live bindings and input type into Temp, then relabels
    /// the buttons.
    /// </summary>
    public void SetTempControls()
    {
        ControlManager.controlManager.RightTemp = ControlManager.controlManager.Right;
        ControlManager.controlManager.BackwardTemp = ControlManager.controlManager.Left;
        ControlManager.controlManager.UpTemp = ControlManager.controlManager.Up;
        ControlManager.controlManager.DownTemp = ControlManager.controlManager.Down;
        ControlManager.controlManager.FireTemp = ControlManager.controlManager.Fire;
        ControlManager.controlManager.StopTemp = ControlManager.controlManager.Stop;
        ControlManager.controlManager.SwitchWeaponTemp = ControlManager.controlManager.SwitchWeapon;
        ControlManager.controlManager.JumpTemp = ControlManager.controlManager.Jump;

        ControlManager.controlManager.inputTypeIsKeyboardTemp = ControlManager.controlManager.inputTypeIsKeyboard;
        NameButtons();
    }

    /// <summary>
    /// With nothing pending, closes the panel and reselects the main menu. Otherwise it opens the
    /// confirm dialog and focuses its default button. The selection is cleared before each new one
    /// is set.
    /// </summary>
    public void BackToMainMenu()
    {
        if (settingsApplied)
        {
            currentMenu.gameObject.SetActive(false);
            menuHolder.SetActive(true);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButtonMainMenu);
        }
        else
        {
            confirmChangesMenu.SetActive(true);
            currentMenu.gameObject.SetActive(false);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButtonDialogWin);
        }
    }
    /// <summary>
    /// Drops pending edits and returns to the main menu. The copy mirrors SetTempControls, but the
    /// labels are not refreshed here.
    /// </summary>
    public void BackToMainMenuUnapplied()
    {
        settingsApplied = true;

        currentMenu.gameObject.SetActive(false);
        menuHolder.SetActive(true);
        confirmChangesMenu.SetActive(false);

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedButtonMainMenu);

        ControlManager.controlManager.RightTemp = ControlManager.controlManager.Right;
        ControlManager.controlManager.BackwardTemp = ControlManager.controlManager.Left;
        ControlManager.controlManager.UpTemp = ControlManager.controlManager.Up;
        ControlManager.controlManager.DownTemp = ControlManager.controlManager.Down;
        ControlManager.controlManager.FireTemp = ControlManager.controlManager.Fire;
        ControlManager.controlManager.StopTemp = ControlManager.controlManager.Stop;
        ControlManager.controlManager.SwitchWeaponTemp = ControlManager.controlManager.SwitchWeapon;
        ControlManager.controlManager.JumpTemp = ControlManager.controlManager.Jump;

        ControlManager.controlManager.inputTypeIsKeyboardTemp = ControlManager.controlManager.inputTypeIsKeyboard;
    }
    /// <summary>
    /// ApplySettings selects defaultSelectedApply itself, so the main-menu selection must be set
    /// after it is called, as it is here.
    /// </summary>
    public void BackToMainMenuApplied()
    {
        settingsApplied = true;

        currentMenu.gameObject.SetActive(false);
        menuHolder.SetActive(true);
        confirmChangesMenu.SetActive(false);

        ApplySettings();
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedButtonMainMenu);
    }

	/// <summary>
	/// Writes only the Temp bindings, so the defaults stay pending until applied. Enum.Parse maps
	/// each name to its KeyCode, e.g. "LeftControl" to KeyCode.LeftControl, and throws on a name
	/// KeyCode lacks.
	/// </summary>
	public void SetDefaultKeys()
	{
        settingsApplied = false;
		ControlManager.controlManager.JumpTemp = (KeyCode) Enum.Parse(typeof(KeyCode),"Space");
		ControlManager.controlManager.RightTemp = (KeyCode) Enum.Parse(typeof(KeyCode),"D");
		ControlManager.controlManager.BackwardTemp =(KeyCode) Enum.Parse(typeof(KeyCode),"A");
		ControlManager.controlManager.UpTemp = (KeyCode) Enum.Parse(typeof(KeyCode),"W");
		ControlManager.controlManager.DownTemp = (KeyCode) Enum.Parse(typeof(KeyCode),"S");
		ControlManager.controlManager.FireTemp = (KeyCode) Enum.Parse(typeof(KeyCode),"L");
		ControlManager.controlManager.StopTemp = (KeyCode) Enum.Parse(typeof(KeyCode),"LeftControl");
		ControlManager.controlManager.SwitchWeaponTemp = (KeyCode) Enum.Parse(typeof(KeyCode),"F");

		// Labels are matched by exact child name, and the first Text under each match is updated.
		// Children with other names are skipped.
		for (int i=0; i<currentMenu.childCount; i++)
	    {
	      if(currentMenu.GetChild(i).name=="RightKey")
	      {
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.RightTemp.ToString();
	      }
	      else if(currentMenu.GetChild(i).name=="LeftKey")
	      {
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.BackwardTemp.ToString();
	      }
	      else if(currentMenu.GetChild(i).name=="UpKey")
	      {
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.UpTemp.ToString();
	      }
	      else if(currentMenu.GetChild(i).name=="DownKey")
	      {
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.DownTemp.ToString();
	      }
	      else if(currentMenu.GetChild(i).name=="JumpKey")
	      {
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.JumpTemp.ToString();
	      }
	      else if(currentMenu.GetChild(i).name=="FireKey")
	      {
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.FireTemp.ToString();
	      }
	      else if(currentMenu.GetChild(i).name=="StopKey")
	      {
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.StopTemp.ToString();
	      }
	      else if(currentMenu.GetChild(i).name=="SwitchWeaponKey")
	      {
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.SwitchWeaponTemp.ToString();
	      }
	    }

	}

  /// <summary>
  /// Shows the live bindings on the labels and then resets the Temp bindings to them, so calling
  /// this discards unapplied key edits. The Temp input type is left alone.
  /// </summary>
  public void NameButtons() 
  {
    for (int i=0; i<currentMenu.childCount; i++)
    {
      if(currentMenu.GetChild(i).name=="RightKey")
      {
          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.Right.ToString();
      }
      else if(currentMenu.GetChild(i).name=="LeftKey")
      {
          // The "LeftKey" label pairs with Left when live and with BackwardTemp when pending.
          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.Left.ToString();
      }
      else if(currentMenu.GetChild(i).name=="UpKey")
      {
          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.Up.ToString();
      }
      else if(currentMenu.GetChild(i).name=="DownKey")
      {
          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.Down.ToString();
      }
      else if(currentMenu.GetChild(i).name=="JumpKey")
      {
          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.Jump.ToString();
      }
      else if(currentMenu.GetChild(i).name=="FireKey")
      {
          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.Fire.ToString();
      }
      else if(currentMenu.GetChild(i).name=="StopKey")
      {
          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.Stop.ToString();
      }
      else if(currentMenu.GetChild(i).name=="SwitchWeaponKey")
      {
          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = ControlManager.controlManager.SwitchWeapon.ToString();
      }
    }

    ControlManager.controlManager.RightTemp = ControlManager.controlManager.Right;
    ControlManager.controlManager.BackwardTemp = ControlManager.controlManager.Left;
    ControlManager.controlManager.UpTemp = ControlManager.controlManager.Up;
    ControlManager.controlManager.DownTemp = ControlManager.controlManager.Down;
    ControlManager.controlManager.FireTemp = ControlManager.controlManager.Fire;
    ControlManager.controlManager.StopTemp = ControlManager.controlManager.Stop;
    ControlManager.controlManager.SwitchWeaponTemp = ControlManager.controlManager.SwitchWeapon;
    ControlManager.controlManager.JumpTemp = ControlManager.controlManager.Jump;
  }

  /// <summary>
  /// Commits the Temp bindings and input type to the live fields and saves them through SaveIni.
  /// </summary>
  public void ApplySettings() 
  {
    EventSystem.current.SetSelectedGameObject(null);
    EventSystem.current.SetSelectedGameObject(defaultSelectedApply);

    settingsApplied = true;

    ControlManager.controlManager.Right = ControlManager.controlManager.RightTemp;
    ControlManager.controlManager.Left = ControlManager.controlManager.BackwardTemp;
    ControlManager.controlManager.Up = ControlManager.controlManager.UpTemp;
    ControlManager.controlManager.Down = ControlManager.controlManager.DownTemp;
    ControlManager.controlManager.Fire = ControlManager.controlManager.FireTemp;
    ControlManager.controlManager.Stop = ControlManager.controlManager.StopTemp;
    ControlManager.controlManager.SwitchWeapon = ControlManager.controlManager.SwitchWeaponTemp;
    ControlManager.controlManager.Jump = ControlManager.controlManager.JumpTemp;

    // After the first copy both sets already match, so this second copy leaves the values
    // unchanged.
    ControlManager.controlManager.RightTemp = ControlManager.controlManager.Right;
    ControlManager.controlManager.BackwardTemp = ControlManager.controlManager.Left;
    ControlManager.controlManager.UpTemp = ControlManager.controlManager.Up;
    ControlManager.controlManager.DownTemp = ControlManager.controlManager.Down;
    ControlManager.controlManager.FireTemp = ControlManager.controlManager.Fire;
    ControlManager.controlManager.StopTemp = ControlManager.controlManager.Stop;
    ControlManager.controlManager.SwitchWeaponTemp = ControlManager.controlManager.SwitchWeapon;
    ControlManager.controlManager.JumpTemp = ControlManager.controlManager.Jump;

    ControlManager.controlManager.inputTypeIsKeyboard = ControlManager.controlManager.inputTypeIsKeyboardTemp;

    ControlManager.controlManager.SaveIni();
  }

  void Update()
  {
  	// The Start input acts as back only while this panel is active and no capture is in progress.
  	if(ControlManager.controlManager.GetKeyStart() 
        && currentMenu.gameObject.activeSelf && waitingForKeyEnded)
    {
    	BackToMainMenu();
    }
  }

  /// <summary>
  /// Opens the gamepad panel marked as unapplied and sets only the Temp input type to gamepad. The
  /// live type changes when ApplySettings runs.
  /// </summary>
  public void SwitchToJoystick()
  {
    joystickMenu.SetActive(true);
    joystickMenu.GetComponent<JoystickSetup>().settingsApplied = false;
    ControlManager.controlManager.inputTypeIsKeyboardTemp = false;
    currentMenu.gameObject.SetActive(false);
    EventSystem.current.SetSelectedGameObject(null);
    EventSystem.current.SetSelectedGameObject(defaultSelectedButtonGamepad);
  }

  void OnGUI()
  {
    keyEvent = Event.current;
    // OnGUI can run several times per frame; only the first key event after a capture begins is
    // stored, because waitingForKey is then cleared.
    if(keyEvent.isKey && waitingForKey)
    {
      newKey = keyEvent.keyCode;
      waitingForKey = false;
    }
  }

  /// <summary>
  /// Requests are ignored while a capture is in progress. newKey is reset to None so a cancelled
  /// capture has no leftover key.
  /// </summary>
  public void StartAssignment(string keyName)
  {
    if (!waitingForKey)
    {
        newKey = KeyCode.None;
      StartCoroutine(AssignKey(keyName));
    }
  }

	/// <summary>
	/// Gives AssignKey the label it will overwrite and restore, so this must be called before
	/// StartAssignment.
	/// </summary>
	public void SendText(Text text)
	{
		buttonText = text;
	}

  /// <summary>
  /// Returns true as soon as any of the eight pending bindings is KeyCode.None. This happens after
  /// CheckIfKeyAlreadyInUse has cleared a binding whose key was taken by another action.
  /// </summary>
  public bool CheckIfHasUnassignedKeys()
  {
    //None means unassigned
    if(ControlManager.controlManager.RightTemp == KeyCode.None)
    {
      return true;
    }
    else if(ControlManager.controlManager.BackwardTemp == KeyCode.None)
    {
      return true;
    }
    else if(ControlManager.controlManager.UpTemp == KeyCode.None)
    {
      return true;
    }
    else if(ControlManager.controlManager.DownTemp == KeyCode.None)
    {
      return true;
    }
    else if(ControlManager.controlManager.FireTemp == KeyCode.None)
    {
      return true;
    }
    else if(ControlManager.controlManager.JumpTemp == KeyCode.None)
    {
      return true;
    }
    else if(ControlManager.controlManager.StopTemp == KeyCode.None)
    {
      return true;
    }
    else if(ControlManager.controlManager.SwitchWeaponTemp == KeyCode.None)
    {
      return true;
    }

    return false;
  }

  //called via button down event. When use select some button GameObject actually not active, so we need to check this.
  public void CancelWaitingKey()
  {
    // Only acts during a capture. It restores the old label, marks the result invalid so AssignKey
    // stores nothing, and ends WaitForKey's loop.
    if(waitingForKey)
    {
        cancelInputCheck = true;
      incorrectSettings = true;
      buttonText.text = lastButtonText;
      Debug.Log("Cancelled due deselect");
    }
  }

  /// <summary>
  /// Checks keyEvent once per frame until it is a key event or the capture is cancelled. A mouse
  /// press cancels and restores the label.
  /// </summary>
  IEnumerator WaitForKey()
  {
      cancelInputCheck = false;

      while (!keyEvent.isKey && !cancelInputCheck)
	  {
	      if (keyEvent.type == EventType.MouseDown)
	      {
	          incorrectSettings = true;
	          buttonText.text = lastButtonText;
	          Debug.Log("Cancelled due mouse click");
	          cancelInputCheck = true;
	          yield return null;
	      }
	      else
	      {
	          yield return null;
	      }
	  }

      // Escape is rejected as a binding. A mouse cancel leaves a mouse event whose keyCode is
      // None, so it does not reach this branch.
      if (keyEvent.keyCode == KeyCode.Escape)
      {
          incorrectSettings = true;
          buttonText.text = lastButtonText;
          Debug.Log("Can't set 'Esc' as control");
      }
  }

    /// <summary>
    /// Clears every pending binding equal to newKey and shows "None" on its label, so a key ends up
    /// bound to at most one action. For example, if Jump is Space and fire is rebound to Space,
    /// JumpTemp becomes None and FireTemp becomes Space. It runs before the incorrectSettings
    /// check, so after a cancel that left newKey at None it only relabels bindings that are already
    /// None.
    /// </summary>
    void CheckIfKeyAlreadyInUse(string _keyName)
    {
    	for(int i = 0; i < currentMenu.childCount; i++)
	    {
	      if(currentMenu.GetChild(i).name=="RightKey")
	      {
	      	if(newKey == ControlManager.controlManager.RightTemp)
	      	{
	      		currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
	      		ControlManager.controlManager.RightTemp = KeyCode.None;
	      	}
	      }
	      else if(currentMenu.GetChild(i).name=="LeftKey")
	      {
	      	if(newKey == ControlManager.controlManager.BackwardTemp)
	      	{
	      		currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
	      		ControlManager.controlManager.BackwardTemp = KeyCode.None;
	      	}   	
	      }
	      else if(currentMenu.GetChild(i).name=="UpKey")
	      {
	      	if(newKey == ControlManager.controlManager.UpTemp)
	      	{
	          currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
	      		ControlManager.controlManager.UpTemp = KeyCode.None;
	      	}
	      }
	      else if(currentMenu.GetChild(i).name=="DownKey")
	      {
	      	if(newKey == ControlManager.controlManager.DownTemp)
	      	{
	      		currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
	      		ControlManager.controlManager.DownTemp = KeyCode.None;
	      	}
	      }
	      else if(currentMenu.GetChild(i).name=="JumpKey")
	      {
	      	if(newKey == ControlManager.controlManager.JumpTemp)
	      	{
	      		currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
	      		ControlManager.controlManager.JumpTemp = KeyCode.None;
	      	}
	      }
	      else if(currentMenu.GetChild(i).name=="FireKey")
	      {
	      	if(newKey == ControlManager.controlManager.FireTemp)
	      	{
	      		currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
	      		ControlManager.controlManager.FireTemp = KeyCode.None;
	      	}
	      }
	      else if(currentMenu.GetChild(i).name=="StopKey")
	      {
	      	if(newKey == ControlManager.controlManager.StopTemp)
	      	{
	      		currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
	      		ControlManager.controlManager.StopTemp = KeyCode.None;
	      	}
	      }
	      else if(currentMenu.GetChild(i).name=="SwitchWeaponKey")
	      {
	      	if(newKey == ControlManager.controlManager.SwitchWeaponTemp)
	      	{
	      		currentMenu.GetChild(i).GetComponentInChildren<Text>().text = "None";
	      		ControlManager.controlManager.SwitchWeaponTemp = KeyCode.None;
	      	}
	      }
	    }
    }

  /// <summary>
  /// Runs one capture: it saves and replaces the label, waits for WaitForKey, frees the chosen key
  /// from other actions, then stores it under keyName unless the capture was rejected.
  /// </summary>
  public IEnumerator AssignKey(string keyName)
  {
    Debug.Log("Start");

    incorrectSettings = false;

      waitingForKey = true;
      waitingForKeyEnded = false;
      // Kept so cancel paths can restore the label.
      lastButtonText = buttonText.text;
      buttonText.text = pressKey;

      // Yielding the nested coroutine suspends AssignKey until WaitForKey has finished.
      yield return WaitForKey();

      Debug.Log(keyName);
      
      CheckIfKeyAlreadyInUse(keyName);

      if (!incorrectSettings)
      {
          // The names come from the calling buttons; "forward" maps to Right and "backward" to the
          // left binding. A name with no case stores nothing, but still marks settings unapplied.
          switch (keyName)
          {
              case "forward":
                  ControlManager.controlManager.RightTemp = newKey;
                  buttonText.text = ControlManager.controlManager.RightTemp.ToString();
                  break;
              case "backward":
                  ControlManager.controlManager.BackwardTemp = newKey;
                  buttonText.text = ControlManager.controlManager.BackwardTemp.ToString();
                  break;
              case "up":
                  ControlManager.controlManager.UpTemp = newKey;
                  buttonText.text = ControlManager.controlManager.UpTemp.ToString();
                  break;
              case "down":
                  ControlManager.controlManager.DownTemp = newKey;
                  buttonText.text = ControlManager.controlManager.DownTemp.ToString();
                  break;
              case "jump":
                  ControlManager.controlManager.JumpTemp = newKey;
                  buttonText.text = ControlManager.controlManager.JumpTemp.ToString();
                  break;
              case "fire":
                  ControlManager.controlManager.FireTemp = newKey;
                  buttonText.text = ControlManager.controlManager.FireTemp.ToString();
                  break;
              case "stop":
                  ControlManager.controlManager.StopTemp = newKey;
                  buttonText.text = ControlManager.controlManager.StopTemp.ToString();
                  break;
              case "switchWeapon":
                  ControlManager.controlManager.SwitchWeaponTemp = newKey;
                  buttonText.text = ControlManager.controlManager.SwitchWeaponTemp.ToString();
                  break;
          }

          settingsApplied = false;
      }
      else
      {
          // Cancel paths end without OnGUI clearing waitingForKey, and StartAssignment would
          // refuse new captures while it stays true.
          waitingForKey = false;
      }

    // Lets Update's Start-to-go-back check run again.
    waitingForKeyEnded = true;
    Debug.Log("End");
  }


}
