/*
 * Binds three volume sliders to the shared settings object and sends those linear volumes to the
 * audio mixer as decibels. Awake copies the stored values into the sliders, and the change
 * handlers write each slider value back as it moves. SaveSettings writes the values to disk, then
 * calls SetAudioData so the mixer matches what was saved.
 */
using UnityEngine;
using UnityEngine.UI;


public class AudioSetter : MonoBehaviour
{
    [SerializeField] private Slider _masterSlider;
    [SerializeField] private Slider _musicSlider;
    [SerializeField] private Slider _sfxSlider;

    /// <summary>
    /// Runs before the first frame, so the sliders open at the saved values; setting a slider's
    /// value can raise its change event, which only writes the same value back.
    /// </summary>
    void Awake()
    {
        _masterSlider.value = GameInstance.Instance.SettingsData.MasterVolume;
        _musicSlider.value = GameInstance.Instance.SettingsData.MusicVolume;
        _sfxSlider.value = GameInstance.Instance.SettingsData.SfxVolume;
        
    }
    public void OnMasterVolumeChanged(float value)
    {
        GameInstance.Instance.SettingsData.MasterVolume = value;
    }

    public void OnMusicVolumeChanged(float value)
    {
        GameInstance.Instance.SettingsData.MusicVolume = value;
    }

    public void OnSfxVolumeChanged(float value)
    {
        GameInstance.Instance.SettingsData.SfxVolume = value;
    }

    /// <summary>
    /// The change handlers alone never reach the mixer; this copies all three slider values,
    /// persists them, then applies them.
    /// </summary>
    public void SaveSettings()
    {
        GameInstance.Instance.SettingsData.MasterVolume = _masterSlider.value;
        GameInstance.Instance.SettingsData.MusicVolume = _musicSlider.value;
        GameInstance.Instance.SettingsData.SfxVolume = _sfxSlider.value;
        SettingsData.SaveSettings(GameInstance.Instance.SettingsData);
        SetAudioData();
    }

    /// <summary>
    /// Each 0–1 volume becomes 20·log10(v) decibels: 1 gives 0 dB, 0.5 about −6 dB, and 0.1 gives
    /// −20 dB. Zero is mapped to −80 dB because log10(0) is negative infinity.
    /// GameInstance.Instance.AudioMixer must already be assigned.
    /// </summary>
    public static void SetAudioData()
    {
        var settingsData = GameInstance.Instance.SettingsData;
        
        if (settingsData.MasterVolume == 0f)
        {
            GameInstance.Instance.AudioMixer.SetFloat("MasterVolume", -80f);
        }
        else
        {
            GameInstance.Instance.AudioMixer.SetFloat("MasterVolume", Mathf.Log10(settingsData.MasterVolume) * 20f);
        }

        if (settingsData.MusicVolume == 0f)
        {
            GameInstance.Instance.AudioMixer.SetFloat("MusicVolume", -80f);
        }
        else
        {
            GameInstance.Instance.AudioMixer.SetFloat("MusicVolume", Mathf.Log10(settingsData.MusicVolume) * 20f);
        }

        if (settingsData.SfxVolume == 0f)
        {
            GameInstance.Instance.AudioMixer.SetFloat("SFXVolume", -80f);
        }
        else
        {
            GameInstance.Instance.AudioMixer.SetFloat("SFXVolume", Mathf.Log10(settingsData.SfxVolume) * 20f);
        }
    }
}
