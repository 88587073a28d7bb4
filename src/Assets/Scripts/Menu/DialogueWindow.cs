/*
 * A dialogue box that registers itself in Manager on Awake and starts hidden. Showing it hides the
 * player info panel, and hiding it shows the panel again. While it is active, the first fire press
 * marks the typewriter as skipped and the next one clears isWindowActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueWindow : MonoBehaviour
{
    public Image avatar;
    public Sprite[] avatars;
    public bool isWindowActive;    
    public bool isTypewriterSkipped;
    public Text dialogueText;
    public Text avatarName;
    public ScrollRect scrollRect;
    public GameObject playerInfo;

    private void Awake()
    {
        Manager.dialogueWindow = this;
        // Deactivating the GameObject also stops Update until SetWindowActive(true) is called.
        SetWindowActive(false);
    }

    public void SetText(string _text)
    {
        dialogueText.text = _text;
    }

    public void SetAvatar(string _avatarName)
    {
        avatarName.text = _avatarName;        
        int intAvatar = 0;
        // A non-numeric name leaves intAvatar at 0, so it selects avatars[0]; e.g. "2" selects
        // avatars[2], and a number past the array throws.
        int.TryParse(_avatarName, out intAvatar);
        avatar.sprite = avatars[intAvatar];        
    }

    public void SetWindowActive(bool _active)
    {
        isWindowActive = _active;
        gameObject.SetActive(_active);
        playerInfo.SetActive(!_active);
    }

    // Update is called once per frame
    void Update()
    {
        if (ControlManager.controlManager.GetKeyFireDown())
        {
            if (!isTypewriterSkipped)
            {
                isTypewriterSkipped = true;
                // Returning here means a single press never both skips the typewriter and closes
                // the window.
                return;
            }
            // Only the flag is cleared; the GameObject and the player info panel keep their state
            // until SetWindowActive is called.
            isWindowActive = false;
        }        
    }
}
