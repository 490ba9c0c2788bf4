/*
 * Holds three volume levels and stores them as JSON in settings.json under Unity's persistent data
 * path. When no file exists yet, loading creates a default object with every volume at 0.5 and
 * saves it.
 */
using System.IO;
using UnityEngine;

[System.Serializable]
public class SettingsData
{
    /// <summary>
    /// The fields are private with SerializeField because JsonUtility writes public or
    /// SerializeField fields, not properties.
    /// </summary>
    [SerializeField] private float _masterVolume;
    [SerializeField] private float _musicVolume;
    [SerializeField] private float _sfxVolume;

    private const string _settingsFile = "settings.json";


    public float MasterVolume { get { return _masterVolume; }  set { _masterVolume = value; } }
    public float MusicVolume { get { return _musicVolume; } set { _musicVolume = value; } }
    public float SfxVolume { get { return _sfxVolume; } set { _sfxVolume = value; } }
    
    public SettingsData(float masterVolume=0.5f, float musicVolume=0.5f, float sfxVolume=0.5f)
    {
        MasterVolume = masterVolume;
        MusicVolume = musicVolume;
        SfxVolume = sfxVolume;
    }
    
    public static void SaveSettings(SettingsData settings)
    {
        string json = JsonUtility.ToJson(settings);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, _settingsFile), json);
    }

    public static SettingsData LoadSettings()
    {
        string path = Path.Combine(Application.persistentDataPath, _settingsFile);

        if (!File.Exists(path))
        {
            SettingsData defaults = new SettingsData();
            // Writing the defaults here means later loads read them back from the file.
            SaveSettings(defaults); // create default settings
            return defaults;
        }
        string json = File.ReadAllText(path);
        return JsonUtility.FromJson<SettingsData>(json);
    }
}
