/*
 * Keeps one shared run state, created lazily on first access: health starting at 3, a success
 * counter, a mask inventory holding only Blank, the selected mask and accumulated dialog text.
 * Settings are loaded once when the instance is built. The audio mixer is assigned from outside.
 * ResetGameInstance restores the run values but leaves settings and mixer as they are.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class GameInstance {
    #region private resources

    private int _health;
    private int _successTracker;
    private List<MaskEnum> _maskInventory;
    private MaskEnum _selectedMask;
    private string _dialogHistory;
    private SettingsData _settingsData;
    private AudioMixer _audioMixer;
    
    private static GameInstance _instance;

    #endregion

    #region public properties

    /// <summary>
    /// The private constructor makes this getter the only way to get an instance, so the first read
    /// here also triggers the settings load.
    /// </summary>
    public static GameInstance Instance {
        get {
            if (_instance == null) {
                // Create the instance if it doesn't exist
                _instance = new GameInstance();
            }
            return _instance;
        }
    }

    public int Health { get { return _health; } set { _health = value;} }
    public int SuccessTracker { get { return _successTracker; } set { _successTracker = value;} }
    /// <summary>
    /// ResetGameInstance assigns a new list, so references taken earlier keep pointing at the old
    /// inventory.
    /// </summary>
    public List<MaskEnum> MaskInventory { get { return _maskInventory; } set { _maskInventory = value; } }
    public MaskEnum SelectedMask { get { return _selectedMask; } set { _selectedMask = value; } }
    public string DialogHistory { get { return _dialogHistory; } set { _dialogHistory = value; } }
    /// <summary>
    /// Read-only and set only in the constructor, so a reset never reloads settings.
    /// </summary>
    public SettingsData SettingsData { get { return _settingsData; } }
    public AudioMixer AudioMixer { get { return _audioMixer; } set { _audioMixer = value; } }


    #endregion

    #region constructors

    private GameInstance() {
        // Initialize game instance variables
        Health = 3;
        SuccessTracker = 0;
        _maskInventory = new List<MaskEnum> ();
        _maskInventory.Add (MaskEnum.Blank);
        _selectedMask = MaskEnum.Blank;
        _dialogHistory = "";

        // Load settings data
        _settingsData = SettingsData.LoadSettings ();
    }

    #endregion

    #region public functions

     /// <summary>
     /// These values must stay in step with the constructor's defaults.
     /// </summary>
     public void ResetGameInstance () {
        // Resets game instance data
        Health = 3;
        SuccessTracker = 0;
        _maskInventory = new List<MaskEnum> ();
        _maskInventory.Add (MaskEnum.Blank);
        _selectedMask = MaskEnum.Blank;
        _dialogHistory = "";
    }
    #endregion
}
