/*
 * Checks the sound options panel against the audio mixer. Slider values map to decibels, applied
 * values come back from the next Scene.Boot on the same directory, and unapplied changes are
 * undone when leaving through the confirm dialog. Open boots, builds the panel over the options
 * menu and calls SetTempValues before each test acts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests
{
    SoundOptions sound;
    ControlManager c;

    // The sound panel is opened: its button's onClick shows the mixer's volumes on the sliders.
    void Open(string dir)
    {
        Scene.Boot(dir);
        OptionsMenu.Make();
        c = ControlManager.controlManager;
        sound = Scene.Make<SoundOptions>("SoundMenu", s =>
        {
            s.currentMenu = s.gameObject;
            s.menuHolder = OptionsMenu.holder;
            s.confirmChangesMenu = OptionsMenu.confirm;
            s.masterMixer = c.masterMixer;
            s.sfxSlider = new GameObject("Sfx").AddComponent<Slider>();
            s.musicSlider = new GameObject("Music").AddComponent<Slider>();
        });
        Host.Frame();
        sound.SetTempValues();
    }

    /// <summary>
    /// Reads an exposed mixer parameter, in decibels.
    /// </summary>
    float Volume(string name)
    {
        c.masterMixer.GetFloat(name, out float dB);
        return dB;
    }

    [Fact]
    public void ASliderSetsTheMixerInDecibelsAndTheAppliedVolumeIsWhatTheNextBootReads()
    {
        string dir = Scene.TempDir();
        Open(dir);
        var apply = Scene.Make<ButtonApplySoundSettings>("Apply", b => { b.soundOptions = sound; b.button = b.gameObject.AddComponent<Button>(); });
        // With nothing saved, the sfx slider starts at 0.5.
        Assert.Equal(0.5f, sound.sfxSlider.value, 2);

        sound.sfxSlider.value = 0.1f;
        sound.SetSfxVolume(0.1f);
        Host.Frame();
        // A value of 0.1 maps to 20·log10(0.1) = -20 dB.
        Assert.Equal(-20f, Volume("SfxVolume"), 3);
        // An unapplied change enables the apply button, and applying disables it again.
        Assert.True(apply.button.interactable);

        sound.ApplySettings();
        Host.Frame();
        Assert.False(apply.button.interactable);

        // Booting again from the same directory reads back the applied sfx value, while the
        // untouched music stays at its -6 dB default.
        Scene.Boot(dir);
        Assert.Equal(-20f, Volume("SfxVolume"), 3);
        Assert.Equal(-6f, Volume("MusicVolume"));
    }

    [Fact]
    public void LeavingUnappliedRestoresTheAppliedVolumesAndDefaultsAreMinusSixDecibels()
    {
        Open(Scene.TempDir());
        sound.SetSfxVolume(0.1f);
        sound.ApplySettings();
        sound.SetMusicVolume(0.01f);
        // 20·log10(0.01) = -40 dB.
        Assert.Equal(-40f, Volume("MusicVolume"), 3);

        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(OptionsMenu.confirm.activeSelf);
        // Leaving unapplied returns music to -6 dB but keeps the applied -20 dB sfx.
        sound.BackToMainMenuUnapplied();
        Assert.Equal(-6f, Volume("MusicVolume"));
        Assert.Equal(-20f, Volume("SfxVolume"), 3);
        Assert.True(OptionsMenu.holder.activeSelf);

        sound.SetDefaultSettings();
        Assert.Equal(-6f, Volume("SfxVolume"));
        // The -6 dB default shows as 0.5, since 20·log10(0.5) ≈ -6.02, hence only two digits.
        Assert.Equal(0.5f, sound.musicSlider.value, 2);
    }
}
