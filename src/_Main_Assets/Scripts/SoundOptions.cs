/*
 * Drives a sound settings menu whose sliders write the SfxVolume and MusicVolume mixer parameters
 * at once, converted from a linear level to decibels. The mixer values at Start and at each apply
 * are kept as a decibel snapshot, and moving a slider clears settingsApplied. Leaving with
 * unapplied changes opens a confirmation dialog whose two paths either save through ControlManager
 * and take a new snapshot, or write the snapshot back to the mixer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;

public class SoundOptions : MonoBehaviour
{

    public Button button;
    public GameObject menuHolder, currentMenu, confirmChangesMenu, defaultSelectedApply, defaultSelectedMainMenu, defaultSelectedDialog;
    public Slider sfxSlider, musicSlider;
    public AudioMixer masterMixer;
    /// <summary>
    /// Decibel values the mixer is restored to when changes are discarded.
    /// </summary>
    private float sfxVolumeDBTemp, musicVolumeDBTemp;
    public bool settingsApplied;

    void Start()
    {
        masterMixer.GetFloat("SfxVolume", out sfxVolumeDBTemp);
        masterMixer.GetFloat("MusicVolume", out musicVolumeDBTemp);
        settingsApplied = true;
    }

    public void ApplySettings()
    {
        ControlManager.controlManager.SaveIni();
        settingsApplied = true;
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedApply);
        masterMixer.GetFloat("SfxVolume", out sfxVolumeDBTemp);
        masterMixer.GetFloat("MusicVolume", out musicVolumeDBTemp);
    }

    public void BackToMainMenu()
    {
        // Only a pending slider change routes to the dialog; otherwise the menu closes directly.
        if (settingsApplied)
        {
            currentMenu.gameObject.SetActive(false);
            menuHolder.SetActive(true);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedMainMenu);
        }
        else
        {
            confirmChangesMenu.SetActive(true);
            currentMenu.gameObject.SetActive(false);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedDialog);
        }
    }

    public void BackToMainMenuApplied()
    {
        ControlManager.controlManager.SaveIni();
        menuHolder.SetActive(true);
        currentMenu.SetActive(false);
        confirmChangesMenu.SetActive(false);
        settingsApplied = true;
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedMainMenu);
        masterMixer.GetFloat("SfxVolume", out sfxVolumeDBTemp);
        masterMixer.GetFloat("MusicVolume", out musicVolumeDBTemp);
    }

    public void BackToMainMenuUnapplied()
    {
        // Writing the snapshot back undoes every slider move since the last apply or snapshot.
        masterMixer.SetFloat("SfxVolume", sfxVolumeDBTemp);
        masterMixer.SetFloat("MusicVolume", musicVolumeDBTemp);
        menuHolder.SetActive(true);
        currentMenu.SetActive(false);
        confirmChangesMenu.SetActive(false);
        settingsApplied = true;
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedMainMenu);
    }

    public void SetDefaultSettings()
    {
        // -6 dB is about half in linear terms, so after SetActualVolume both sliders read roughly
        // 0.5.
        masterMixer.SetFloat("SfxVolume", -6);
        masterMixer.SetFloat("MusicVolume", -6);
        SetActualVolume();
    }

    public void SetSfxVolume(float _sfxLevel)
    {
        masterMixer.SetFloat("SfxVolume", LinearToDecibel(_sfxLevel));
        settingsApplied = false;
    }

    public void SetMusicVolume(float _musicLevel)
    {
        masterMixer.SetFloat("MusicVolume", LinearToDecibel(_musicLevel));
        settingsApplied = false;
    }

    public void SetActualVolume()
    {
        float gottenSfx = 0;
        masterMixer.GetFloat("SfxVolume", out gottenSfx);
        sfxSlider.value = DecibelToLinear(gottenSfx);

        float gottenMusic = 0;
        masterMixer.GetFloat("MusicVolume", out gottenMusic);
        musicSlider.value = DecibelToLinear(gottenMusic);
    }

    /// <summary>
    /// Takes a new snapshot and syncs the sliders to the mixer, dropping any pending-change state.
    /// </summary>
    public void SetTempValues()
    {
        masterMixer.GetFloat("SfxVolume", out sfxVolumeDBTemp);
        masterMixer.GetFloat("MusicVolume", out musicVolumeDBTemp);
        SetActualVolume();
        settingsApplied = true;
    }

    private float LinearToDecibel(float linear)
    {
        float dB;

        // Log10 of 0 is negative infinity, so 0 maps to -144 dB instead; e.g. 0.5 gives
        // 20·log10(0.5) ≈ -6.02 dB and 1 gives 0 dB.
        if (linear != 0)
            dB = 20.0f * Mathf.Log10(linear);
        else
            dB = -144.0f;
        return dB;
    }
    private float DecibelToLinear(float dB)
    {
        // Inverse of LinearToDecibel: -6 dB gives 10^(-0.3) ≈ 0.501, and -144 dB gives a value
        // close to 0.
        float linear = Mathf.Pow(10.0f, dB / 20.0f);
        return linear;
    }

    private void Update()
    {
        // The start key acts as a back button and goes through the same applied check as the
        // menu's own button.
        if (ControlManager.controlManager.GetKeyStart() && gameObject.activeSelf)
            BackToMainMenu();
    }
}
