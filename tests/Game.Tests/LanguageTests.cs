/*
 * Checks the language switcher: ChangeLanguage cycles through its languagesList and shows the
 * current name on its button, and ButtonApplyLanguage makes that choice current, retranslates the
 * menu's texts and saves it so the next boot loads it. The second test writes Settings.ini before
 * booting, so the list starts at the stored language, and it checks that an empty list shows a
 * fallback text and records no change.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    /// <summary>
    /// A switcher whose button text is a new menu Text; with no arguments the language list is
    /// empty.
    /// </summary>
    static ChangeLanguage Switcher(params string[] languages)
    {
        return Scene.Make<ChangeLanguage>("ChangeLanguage", l => { l.buttonText = OptionsMenu.Texts(1)[0]; l.languagesList = languages; });
    }

    [Fact]
    public void TheChosenLanguageIsAppliedToTheMenuAndIsWhatTheNextBootLoads()
    {
        string dir = Scene.TempDir();
        Scene.Boot(dir);
        OptionsMenu.Make();
        Text[] t = OptionsMenu.Texts(10);
        var title = Scene.Make<OutlinedTextTranslated>("Title", o =>
        {
            o.textName = "PressKey";
            o.mainText = t[0]; o.borderText1 = t[1]; o.borderText2 = t[2]; o.borderText3 = t[3]; o.borderText4 = t[4];
            o.borderText5 = t[5]; o.borderText6 = t[6]; o.borderText7 = t[7]; o.borderText8 = t[8];
        });
        var back = Scene.Make<ButtonNameTranslated>("Back", b => { b.buttonText = t[9]; b.buttonName = "PressKey"; });
        ChangeLanguage change = Switcher("English", "Русский");
        var apply = Scene.Make<ButtonApplyLanguage>("Apply", a =>
        {
            // Every field of the apply button is pointed at the same few objects, so all ten
            // outlined and button texts take the new translation of "PressKey" together.
            a.backButton = a.applyButton = back;
            a.txtChangeLanguage = a.txtPressForChange = a.txtError = title;
            a.warningText = new GameObject("Warning");
            a.button = a.gameObject.AddComponent<Button>();
            a.changeLanguage = change;
        });
        Host.Frame();
        Assert.Equal("English", change.buttonText.text);
        Assert.Equal("Press a key", t[8].text);

        change.ChangeLanguageButton();
        Assert.Equal("Русский", change.buttonText.text);
        apply.ChangeLanguageByApply();

        // Applying retranslates all ten texts, the eight outline copies included, clears the
        // pending change flag and hides the warning.
        Assert.All(t, text => Assert.Equal("Нажмите клавишу", text.text));
        Assert.False(change.changed);
        Assert.False(apply.warningText.activeSelf);
        Assert.Equal("Русский", Languages.instance.currentLanguage);

        Scene.Boot(dir);
        Assert.Equal("Русский", ControlManager.controlManager.language);
        Assert.Equal("Нажмите клавишу", Languages.instance.GetLocalizedValue("PressKey"));
    }

    [Fact]
    public void TheListStartsAtTheLoadedLanguageWrapsRoundAndAnEmptyOneShowsNoLanguages()
    {
        string dir = Scene.TempDir();
        // The settings file is written before boot, so the loaded language is Russian and the list
        // starts at its second entry.
        File.WriteAllText(Path.Combine(dir, "Settings.ini"), "[Settings]\nLanguage=Русский\n");
        Scene.Boot(dir);
        ChangeLanguage change = Switcher("English", "Русский");
        Host.Frame();
        Assert.Equal("Русский", change.buttonText.text);

        // Pressing from the last entry wraps round to the first.
        change.ChangeLanguageButton();
        Assert.Equal("English", change.GetLanguageName());
        Assert.Equal("English", change.buttonText.text);

        // With an empty list, pressing shows "No languages" and leaves changed false.
        ChangeLanguage none = Switcher();
        none.ChangeLanguageButton();
        Assert.Equal("No languages", none.buttonText.text);
        Assert.False(none.changed);
    }
}
