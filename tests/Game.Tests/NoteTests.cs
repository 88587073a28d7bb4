/*
 * Checks reading notes and terminals. While the player overlaps an item's trigger, the HUD message
 * line shows the item's description. Up (W) opens the item's page under the Manager's note or
 * display root and pauses the game, and Fire (L) closes the page and unpauses. Level builds the
 * shared scene into instance fields. At places an item with a trigger collider and an Interactor,
 * Key taps a key over two frames, and Page checks that a root and its named page are both active.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NoteTests
{
    Text message;
    GameObject noteRoot, displayRoot;
    PlayerController player;

    // A level with the player (its collider tagged Player), the HUD's message line, and Manager's Note root and display
    // root with their pages, each named as the notes name them.
    void Level()
    {
        Scene.Level("Level_Base");
        player = Scene.Player();
        // Frozen, the player can't drift off an item between frames, so only MoveTo changes the
        // position.
        player.rigidBody2D.constraints = RigidbodyConstraints2D.FreezeAll;
        player.tag = "Player";
        // The Player-tagged object gets a solid collider for the items' trigger colliders to
        // touch.
        player.gameObject.AddComponent<BoxCollider2D>();
        message = Scene.Make<Text>("Message", t => t.gameObject.AddComponent<RegistratorMessage>());
        noteRoot = Root<RegistratorNote>("Note root", "Note_Diary", "Note_Order");
        displayRoot = Root<RegistratorDisplay>("Display root", "Display_Log", "Display_Map");
    }

    static GameObject Root<T>(string name, params string[] pages) where T : Component
    {
        return Scene.Make<T>(name, r =>
        {
            // Each page is named by the same string an item stores in its note field, and Page
            // finds it by that name.
            foreach (string page in pages) new GameObject(page).transform.parent = r.transform;
        }).gameObject;
    }

    static Interactor At<T>(float x, string description, System.Action<T> inspector) where T : Component
    {
        T item = Scene.Make<T>(typeof(T).Name, t =>
        {
            t.transform.position = new Vector3(x, 0f, 0f);
            t.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            t.gameObject.AddComponent<Interactor>().description = description;
            inspector(t);
        });
        // The Interactor is returned, and callers reach the item itself through GetComponent.
        return item.GetComponent<Interactor>();
    }

    void Key(KeyCode key)
    {
        // The key is down for exactly one frame and is up again before the next step.
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
        Host.Frame();
    }

    void MoveTo(float x)
    {
        player.transform.position = new Vector3(x, 0f, 0f);
        Host.Frame(2);
    }

    /// <summary>
    /// An active page under an inactive root counts as closed.
    /// </summary>
    static bool Page(GameObject root, string name) { return root.activeSelf && root.transform.Find(name).gameObject.activeSelf; }

    [Fact]
    public void AtANoteOrATerminalItsDescriptionShowsAndUpOpensItsPageAndPausesUntilFireClosesIt()
    {
        Level();
        At<Note>(10f, "Read the note", n => n.note = "Note_Order");
        GameObject unread = new GameObject("NewMessage"), screen = new GameObject("Screen");
        var terminal = At<ComputerDisplay>(20f, "Use the terminal", d => { d.note = "Display_Map"; d.messageDisplay = unread; d.ordinaryDisplay = screen; });
        Host.Frame();
        Assert.False(noteRoot.activeSelf || displayRoot.activeSelf || screen.activeSelf);

        // At x = 0 the player is far from both items, so Up opens nothing and the message line
        // stays empty.
        Key(KeyCode.W);
        Assert.False(noteRoot.activeSelf || Manager.GetPauseState());
        Assert.Equal("", message.text);

        MoveTo(10f);
        Assert.Equal("Read the note", message.text);
        Key(KeyCode.W);
        Assert.True(Manager.GetPauseState() && Page(noteRoot, "Note_Order"));
        Assert.False(Page(noteRoot, "Note_Diary"));
        // A time scale of 0 is the pause, and closing the page restores 1.
        Assert.Equal(0f, Time.timeScale);

        Key(KeyCode.L);
        Assert.False(noteRoot.activeSelf || Manager.GetPauseState());
        Assert.Equal(1f, Time.timeScale);

        MoveTo(20f);
        Assert.Equal("Use the terminal", message.text);
        Key(KeyCode.W);
        Assert.True(Manager.GetPauseState() && Page(displayRoot, "Display_Map") && !Page(displayRoot, "Display_Log"));
        // Reading the terminal swaps its new-message object for the ordinary screen and sets
        // isReaded.
        Assert.True(screen.activeSelf && !unread.activeSelf && terminal.GetComponent<ComputerDisplay>().isReaded);
        Key(KeyCode.L);
        Assert.False(displayRoot.activeSelf || Manager.GetPauseState());

        MoveTo(40f);
        // Away from every trigger, the message line is empty again.
        Assert.Equal("", message.text);
    }

    [Fact]
    public void AnOpenNoteStaysThroughThePausedGameUntilFireAndAReadTerminalStaysRead()
    {
        Level();
        At<Note>(0f, "Read the note", n => n.note = "Note_Diary");
        Host.Frame(2);

        // Up held: one note opened, kept through frames and other keys, and not opened again after Fire.
        Host.Press(KeyCode.W);
        Host.Frame();
        Host.Press(KeyCode.Space);
        Host.Press(KeyCode.Escape);
        // Space and Escape pressed during the 20 open frames neither close the note nor lift the
        // pause.
        Host.Frame(20);
        Host.Release(KeyCode.Space);
        Host.Release(KeyCode.Escape);
        Assert.True(Manager.GetPauseState() && Page(noteRoot, "Note_Diary"));
        // While paused, the player's gravity scale is 0.
        Assert.Equal(0f, player.rigidBody2D.gravityScale);
        Key(KeyCode.L);
        Assert.False(noteRoot.activeSelf || Manager.GetPauseState());
        // W is still held after Fire, and five frames don't reopen the note, so a held key opens
        // it only once.
        Host.Frame(5);
        Assert.False(noteRoot.activeSelf);
        Host.Release(KeyCode.W);
        Host.Frame();
        // After W is released and pressed anew, the note reopens.
        Key(KeyCode.W);
        Assert.True(Page(noteRoot, "Note_Diary"));
        Key(KeyCode.L);

        // A terminal read once shows its ordinary screen from then on.
        GameObject unread = new GameObject("NewMessage"), screen = new GameObject("Screen");
        At<ComputerDisplay>(30f, "Use the terminal", d => { d.note = "Display_Log"; d.messageDisplay = unread; d.ordinaryDisplay = screen; });
        MoveTo(30f);
        // Before its first read, the terminal shows its new-message object.
        Assert.True(unread.activeSelf && !screen.activeSelf);
        Key(KeyCode.W);
        Key(KeyCode.L);
        Key(KeyCode.W);
        Assert.True(screen.activeSelf && !unread.activeSelf && Page(displayRoot, "Display_Log"));
        Key(KeyCode.L);
        // Closing doesn't bring the new-message object back.
        Assert.True(screen.activeSelf && !unread.activeSelf);
    }
}
