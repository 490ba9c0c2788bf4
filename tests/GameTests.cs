/*
 * Drives the scene Program.Build makes through Program.Frame, one line per 0.1 s frame, and checks
 * movement, saved settings, dialog effects, game over and the HUD. The constructor gives each test
 * a reset GameInstance, a fresh Keyboard and a newly built scene. The static constructor points
 * the settings folder at a fresh temporary directory.
 */
using System.IO;
using System.Linq;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The jobs, through the start's scene with the stand-in playing the engine; one class, so they run in turn.</summary>
public class GameTests
{
    static GameTests() => Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public GameTests()
    {
        // GameInstance.Instance outlives scene builds, so it is reset here, or one test's health
        // and masks would carry into the next.
        GameInstance.Instance.ResetGameInstance();
        Keyboard.current = new Keyboard();
        // Build only lays the scene out; the first Run gives Awake and Start.
        SceneManager.LoadFirstScene(Program.Build);
    }

    private static GameInstance Game => GameInstance.Instance;
    private static float X => Program.Player.transform.position.x;

    private static void Run(string line, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Program.Frame(line);
        }
    }

    [Fact]
    public void PlayerWalksToTheBoundaryAndOnlyTurnsDuringADialog()
    {
        Run("d");
        // One frame of d moves 0.5, so the player walks 5 units a second.
        Assert.Equal(0.5f, X, 3);
        Assert.True(Program.Player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(Program.Camera.IsLookingRight);
        // Twenty more frames would reach 10.5, but the player stops at 7.5.
        Run("d", 20);
        Assert.Equal(7.5f, X, 3);
        // Nine frames left give 7.5 - 4.5 = 3, the NPC's spot, so E starts the dialog.
        Run("a", 9);
        Run("e");
        Run("d");
        Assert.True(GlobalAccessor.Singleton.DialogHandler.IsDialogInProgress);
        Assert.True(Program.Camera.IsLookingRight);
        Run("a");
        Assert.False(Program.Player.GetComponent<SpriteRenderer>().flipX);
        Assert.False(Program.Camera.IsLookingRight);
        // During the dialog, d and a turn the player and camera but leave x at 3.
        Assert.Equal(3f, X, 3);
    }

    [Fact]
    public void SettingsAreCreatedSavedAndAppliedToTheMixer()
    {
        // A new empty folder holds no settings.json, so LoadSettings has to create the defaults.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var defaults = SettingsData.LoadSettings();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "settings.json")));
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, new[] { defaults.MasterVolume, defaults.MusicVolume, defaults.SfxVolume });
        Run("master 0.25 music 1 sfx 0 save");
        var loaded = SettingsData.LoadSettings();
        Assert.Equal(new[] { 0.25f, 1f, 0f }, new[] { loaded.MasterVolume, loaded.MusicVolume, loaded.SfxVolume });
        var decibels = new[] { "MasterVolume", "MusicVolume", "SFXVolume" }.Select(name => Program.Mixer.GetFloat(name, out var db) ? db : float.NaN).ToArray();
        // Decibels are 20·log10 of the volume: 0.25 gives -12.04, 1 gives 0, and 0 is expected as
        // -80.
        Assert.Equal(-12.04f, decibels[0], 2);
        Assert.Equal(0f, decibels[1], 2);
        Assert.Equal(-80f, decibels[2], 2);
    }

    [Fact]
    public void DialogChoicesChangeHealthPointsAndMasks()
    {
        // At x=0 the player is 3 from the NPC, beyond its 1.5 reach, so E opens nothing.
        Run("e");
        Assert.False(Program.Dialogue.gameObject.activeSelf);
        Run("d", 6);
        Run("e");
        Assert.Equal("Halt! Who hides behind that blank mask?", Program.Line.text);
        Assert.Equal(new[] { "A friend.", "None of your business.", "Nobody. Goodbye." }, Program.Buttons.Select(b => b.Text.text));
        Run("option 2");
        Assert.Equal(2, Game.Health);
        Run("option 1");
        Assert.Equal(1, Game.SuccessTracker);
        Run("option 2");
        Assert.DoesNotContain(MaskEnum.Virtue, Game.MaskInventory);
        Run("option 3");
        Assert.Equal(0, Game.SuccessTracker);
        Run("option 1", 2);
        Assert.Equal("You have earned my trust.", Program.Line.text);
        Assert.False(Program.Buttons[1].gameObject.activeSelf);
        Run("option 1");
        Assert.Contains(MaskEnum.Virtue, Game.MaskInventory);
        Assert.False(Program.Dialogue.gameObject.activeSelf);
        Run("d");
        Assert.Equal(3.5f, X, 3);
    }

    [Fact]
    public void GameOverFadesThenEnterRestarts()
    {
        Run("d", 6);
        Run("e");
        // Three failures take health from 3 to 0, and the empty frame shows no fade yet.
        Run("option 2", 3);
        Run("");
        Assert.Equal(0f, Program.Fade.alpha);
        // Ending the dialog lets the fade start: about half after 10 frames, full after 20.
        Run("option 3");
        Run("", 10);
        Assert.InRange(Program.Fade.alpha, 0.5f, 0.6f);
        Run("", 10);
        Assert.Equal(1f, Program.Fade.alpha);
        var loads = Program.Loads;
        Run("enter");
        // Enter asks for a reload, which happens at the start of the next frame; the empty frame
        // lets it run before Loads is read.
        Run("");
        Assert.Equal(loads + 1, Program.Loads);
        Assert.Equal(3, Game.Health);
        Assert.Equal(new[] { MaskEnum.Blank }, Game.MaskInventory);
        Assert.Equal(MaskEnum.Blank, Game.SelectedMask);
        Assert.False(Program.Dialogue.gameObject.activeSelf);
        Assert.Equal(0f, Program.Fade.alpha);
    }

    [Fact]
    public void HudShowsHealthAndMasksAndSelectsOnlyOwnedMasks()
    {
        // Changed before the first frame, so the Start that applies the settings sees it: 0.1
        // gives 20·log10(0.1) = -20 dB.
        Game.SettingsData.MasterVolume = 0.1f;
        Run("");
        Assert.True(Program.Mixer.GetFloat("MasterVolume", out var master));
        Assert.Equal(-20f, master, 2);
        Game.Health = 2;
        Game.MaskInventory.Add(MaskEnum.Virtue);
        // Jester is not owned, so the selection stays Blank; Virtue was added and can be selected.
        Run("jester");
        Assert.Equal(new[] { true, false, false }, Program.HealthIndicators.Select(o => o.activeSelf));
        Assert.Equal(new[] { true, true, false, false }, Program.MaskIcons.Select(o => o.activeSelf));
        Assert.Equal(MaskEnum.Blank, Game.SelectedMask);
        Run("virtue");
        Assert.Equal(MaskEnum.Virtue, Game.SelectedMask);
        Assert.True(Program.SelectedIndicators[1].activeSelf);
    }
}
