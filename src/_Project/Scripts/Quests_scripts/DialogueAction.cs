/*
 * A queued action that shows a message with an avatar in Manager's dialogue window, optionally
 * pausing the game. It waits until the window closes, then hides it, lifts the pause and starts
 * the next action.
 */
using System.Collections;

public class DialogueAction : BasicAction
{
    private string message;
    private string avatarName;
    private bool pause;

    public DialogueAction(string _message, string _avatarName, bool _pause)
    {
        message = _message;
        avatarName = _avatarName;
        pause = _pause;
    }

    public override IEnumerator Invoke()
    {
        DialogueWindow window = Manager.dialogueWindow;
        if (pause)
            Manager.SetPauseOn();
        window.SetWindowActive(true);
        // Set before SetText, so the text arrives with skipping already on.
        window.isTypewriterSkipped = true;
        window.SetAvatar(avatarName);
        window.SetText(message);

        // Waits frame by frame until other code closes the window.
        while (window.isWindowActive)
            yield return null;

        window.SetWindowActive(false);
        if (pause)
            Manager.SetPauseOff();
        queueOfActions.Next();
    }
}
