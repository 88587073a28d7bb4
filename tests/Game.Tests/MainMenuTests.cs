/*
 * Exercises the main menu's buttons against a real EventSystem. Each open button hides the menu
 * holder, shows its submenu and selects that submenu's first button. A back button reverses this
 * and selects New Game again. Exit is tried twice: once cancelled with the Start key from inside
 * the confirmation, once confirmed, with Host.QuitRequested watched both times. A second test
 * steps the title animation, the letter scaling, the spin, the camera drift, the translated label
 * and the hover-to-select fix over fixed frame counts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    // An inactive submenu with its first button.
    static GameObject Submenu(string name, out GameObject first)
    {
        var menu = new GameObject(name);
        // The submenu starts inactive, so only an open button activating it lets the activeSelf
        // asserts pass.
        menu.SetActive(false);
        first = new GameObject(name + "First");
        first.transform.parent = menu.transform;
        return menu;
    }

    [Fact]
    public void EachButtonOpensItsSubmenuBackReturnsAndOnlyAConfirmedExitQuits()
    {
        Scene.Boot(Scene.TempDir());
        var events = Scene.Make<EventSystem>("EventSystem");
        var holder = new GameObject("MenuHolder");
        var newGame = new GameObject("NewGame");
        newGame.transform.parent = holder.transform;
        GameObject levels = Submenu("LevelSelect", out var levelsFirst), sound = Submenu("Sound", out var soundFirst),
            language = Submenu("Language", out var languageFirst), keys = Submenu("Keys", out var keysFirst),
            confirm = Submenu("ExitConfirm", out var confirmFirst);
        keys.AddComponent<MenuScript>().currentMenu = keys.transform;
        // Each entry pairs an open method with the submenu it shows and the button it selects, so
        // one loop checks every button alike. Spellings such as deafultSelectedButton are the
        // components' own field names.
        var opens = new (System.Action open, GameObject menu, GameObject first)[]
        {
            (Scene.Make<ButtonSelectLevel>("Levels", b => { b.levelSelectMenu = levels; b.menuHolder = holder; b.defaultSelectedButton = levelsFirst; }).OpenLevelSelectMenu, levels, levelsFirst),
            (Scene.Make<ButtonSoundOptions>("Sound", b => { b.soundConfigMenu = sound; b.menuHolder = holder; b.deafultSelectedButton = soundFirst; }).OpenSoundConfigMenu, sound, soundFirst),
            (Scene.Make<ButtonLanguage>("Language", b => { b.languageMenu = language; b.menuHolder = holder; b.deafaultSelectedButton = languageFirst; }).OpenLanguageMenu, language, languageFirst),
            (Scene.Make<ButtonKeyConfigMenu>("Keys", b => { b.keyConfigMenuKeyboard = keys; b.menuHolder = holder; b.defaultSelectedButton = keysFirst; }).OpenKeyConfigMenu, keys, keysFirst),
            (Scene.Make<ButtonExitGame>("Exit", b => { b.confirmMenu = confirm; b.menuHolder = holder; b.defaultSelectedButton = confirmFirst; }).OpenConfirmMenu, confirm, confirmFirst),
        };
        // One frame lets the components start up before any button is used.
        Host.Frame();

        foreach (var (open, menu, first) in opens)
        {
            open();
            Assert.True(menu.activeSelf && !holder.activeSelf, menu.name);
            Assert.Same(first, events.currentSelectedGameObject);

            // A fresh back button is made for each submenu and destroyed at the end of the pass,
            // so it closes only that menu.
            var back = Scene.Make<ButtonBackToMainMenu>("Back", b => { b.currentMenu = menu; b.menuHolder = holder; b.defaultSelectedButton = newGame; });
            back.BackToMainMenu();
            Assert.True(!menu.activeSelf && holder.activeSelf, menu.name);
            Assert.Same(newGame, events.currentSelectedGameObject);
            Object.Destroy(back.gameObject);
        }

        // The exit confirmation's own back button, on the Start key: cancelled, the game goes on.
        Scene.Make<ButtonBackToMainMenu>("No", b => { b.transform.parent = confirm.transform; b.currentMenu = confirm; b.menuHolder = holder; b.defaultSelectedButton = newGame; });
        // opens[4] is the Exit entry, and it reopens the confirmation before each of the two
        // endings.
        opens[4].open();
        Scene.StartKey();
        Assert.True(!confirm.activeSelf && holder.activeSelf);
        Assert.False(Host.QuitRequested);

        opens[4].open();
        // Only the confirmed exit sets QuitRequested; the cancel above left it false.
        confirmFirst.AddComponent<ButtonExitGameConfirmed>().ExitGame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TheTitleAnimatesOverFramesAndTheButtonsShowTheLanguagesText()
    {
        Scene.Boot(Scene.TempDir());
        var events = Scene.Make<EventSystem>("EventSystem");
        var letters = new GameObject[6];
        // The letters start inactive, so only the Clip component's delays can show them.
        for (int i = 0; i < 6; i++) { letters[i] = new GameObject("Letter" + i); letters[i].SetActive(false); }
        Scene.Make<Clip>("Title", c =>
        {
            c.letterI = letters[0]; c.letterR = letters[1]; c.letterO = letters[2]; c.letterN = letters[3]; c.wordMeat = letters[4]; c.explosions = letters[5];
            c.startDelay = c.delayI = c.delayR = c.delayO = c.delayN = c.delayMeat = 0.05f;
        });
        // The scale starts at 3 and shrinks at speed 5. After 10 frames it is partway, and after
        // 40 frames it is exactly 1.
        var letter = Scene.Make<SHowLetter>("Letter", s => { s.speed = 5f; s.transform.localScale = new Vector3(3f, 3f, 1f); });
        var spin = Scene.Make<Spin>("Spin");
        var camera = Scene.Make<MoveCamera>("Camera");
        var label = Scene.Make<ButtonNameTranslated>("Label", b => { b.buttonText = b.gameObject.AddComponent<Text>(); b.buttonName = "PressKey"; });
        // A Horizontal axis of 1 makes the camera move 0.6 on x in 10 frames, which is 3 units a
        // second. In the same 0.2 s Spin turns 18 degrees on y, which is 90 degrees a second.
        Host.Axis("Horizontal", 1f);

        Host.Frame(10);
        Assert.True(letters[0].activeSelf && letters[1].activeSelf);
        Assert.False(letters[2].activeSelf || letters[4].activeSelf);
        Assert.InRange(letter.transform.localScale.x, 1.01f, 2.99f);
        Assert.InRange(spin.transform.eulerAngles.y, 17.9f, 18.1f);
        Assert.InRange(camera.transform.position.x, 0.59f, 0.61f);
        Assert.Equal("Press a key", label.buttonText.text);

        Host.Frame(30);
        Assert.All(letters, l => Assert.True(l.activeSelf));
        Assert.Equal(new Vector3(1f, 1f, 1f), letter.transform.localScale);

        var button = new GameObject("Button");
        button.AddComponent<Button>();
        // A null pointer event still makes the hovered button the EventSystem's selection.
        button.AddComponent<HighlightFix>().OnPointerEnter(null);
        Assert.Same(button, events.currentSelectedGameObject);
    }
}
