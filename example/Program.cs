// The start: does the engine's part for the scripts and no more. It builds the scene in code, as a scene
// file would, runs one frame for each line of standard input and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DefaultNamespace;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Created once, outside Build, so it outlives reloads and keeps its last values; Screen prints
    /// "-" for a parameter that was never set.
    /// </summary>
    public static readonly AudioMixer Mixer = new();
    /// <summary>
    /// The order ties mask to index: MaskIcons[i] and SelectedIndicators[i] stand for Masks[i], and
    /// Screen's Shown relies on that.
    /// </summary>
    public static readonly List<MaskEnum> Masks = new() { MaskEnum.Blank, MaskEnum.Virtue, MaskEnum.Jester, MaskEnum.Corporate };
    /// <summary>
    /// Counts Build calls: one from LoadFirstScene and one for each reload SceneManager runs after
    /// a LoadScene.
    /// </summary>
    public static int Loads;
    /// <summary>
    /// Build fills all of these and refills them on each reload, so after a reload they point at
    /// the new scene's objects.
    /// </summary>
    public static PlayerMovement Player;
    public static CameraMovement Camera;
    public static CanvasGroup Fade;
    public static DialogueUI Dialogue;
    public static TMP_Text Line;
    public static List<UIButtonExtension> Buttons;
    public static OverlayUI Overlay;
    public static List<GameObject> HealthIndicators, MaskIcons, SelectedIndicators;
    public static AudioSetter Audio;
    public static Slider[] Sliders;

    /// <summary>The clicks a line can make, on whichever scene is loaded.</summary>
    private static readonly Dictionary<string, Action<float>> Clicks = new()
    {
        ["option"] = n => Click(Buttons.ElementAtOrDefault((int)n - 1)),
        ["blank"] = _ => Overlay.SelectBlankMask(),
        ["virtue"] = _ => Overlay.SelectVirtueMask(),
        ["jester"] = _ => Overlay.SelectJesterMask(),
        ["corporate"] = _ => Overlay.SelectCorperateMask(),
        ["master"] = v => Audio.OnMasterVolumeChanged(Sliders[0].value = v),
        ["music"] = v => Audio.OnMusicVolumeChanged(Sliders[1].value = v),
        ["sfx"] = v => Audio.OnSfxVolumeChanged(Sliders[2].value = v),
        ["save"] = _ => Audio.SaveSettings(),
    };

    public static void Main()
    {
        // Invariant culture makes float.TryParse read "0.25" and the "0.00" formats write a dot on
        // any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Frame calls Hold on this keyboard, and NpcBehaviour reads it in each Update.
        Keyboard.current = new Keyboard();
        // Build runs now; Awake and Start wait for the first frame. The stored Build is reused for
        // every reload.
        SceneManager.LoadFirstScene(Build);
        // One frame per input line until input ends; an empty line still runs a frame, with all
        // keys up.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Frame(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>The scene, as its scene file would lay it out.</summary>
    public static void Build()
    {
        Loads++;
        var player = new GameObject();
        var sprite = player.AddComponent<SpriteRenderer>();
        // With the right boundary at 8, the tests expect the player to stop at 7.5, half of this
        // one-unit width short of it.
        sprite.bounds.size = new Vector3(1, 1, 0);
        // Set writes the private field by its exact name; a misspelt name finds no field and
        // throws.
        Player = player.AddComponent<PlayerMovement>().Set("_spriteRenderer", sprite);
        var environment = new GameObject().AddComponent<DefaultNamespace.Environment>().Set("_leftBoundary", At(-8)).Set("_rightBoundary", At(8));
        Camera = new GameObject().AddComponent<CameraMovement>().Set("_player", player.transform);
        Fade = new GameObject().AddComponent<CanvasGroup>();
        var gameManager = new GameObject().AddComponent<GameManager>().Set("_fadeImage", Fade);
        var dialogHandler = new GameObject().AddComponent<DialogHandler>();
        Line = new GameObject().AddComponent<TMP_Text>();
        // Three buttons cap the options a line can show, since DialogueUI fills only the buttons
        // it has.
        Buttons = Enumerable.Range(0, 3).Select(_ => new GameObject().AddComponent<UIButtonExtension>().Set("_text", new GameObject().AddComponent<TMP_Text>())).ToList();
        Dialogue = new GameObject().AddComponent<DialogueUI>().Set("_lineText", Line).Set("_optionButtons", Buttons);
        // Built after everything it hands out; its Singleton is set only in the first frame's
        // Awake.
        new GameObject().AddComponent<GlobalAccessor>().Set("_gameManager", gameManager).Set("_dialogHandler", dialogHandler)
            .Set("_environment", environment).Set("_cameraMovement", Camera).Set("_dialogueUI", Dialogue);

        // RequireComponent makes AddComponent add a DialogStarter too, which the next line fills.
        // The NPC stands at x=3, so the player must come within the NPC's 1.5 reach of it.
        var npc = At(3).gameObject.AddComponent<NpcBehaviour>().Set("_player", player.AddComponent<Player>());
        npc.DialogStarter.Set("_mask", MaskEnum.Virtue).Set("_successPointsForMask", 2).Set("_lines", new List<DialogLine>
        {
            new("Halt! Who hides behind that blank mask?",
                new("A friend.", DialogActions.AddSuccessPoints, 1),
                new("None of your business.", DialogActions.AddFailurePoints, 0),
                new("Nobody. Goodbye.", DialogActions.none, -1)),
            new("Friends bring gifts.",
                new("Take this flower.", DialogActions.AddSuccessPoints, 2),
                new("Give me a mask.", DialogActions.CheckGetMask, 1),
                new("I have nothing.", DialogActions.ResetSuccesPoints, 0)),
            new("You have earned my trust.",
                new DialogOption("May I wear your mask?", DialogActions.CheckGetMask, -1)),
        });

        // Screen shows an active health indicator as "x" under lost=.
        HealthIndicators = Hidden(3);
        // Built inactive, one per entry of Masks, in the same order.
        MaskIcons = Hidden(Masks.Count);
        SelectedIndicators = Hidden(Masks.Count);
        Overlay = new GameObject().AddComponent<OverlayUI>().Set("_hpIndicators", HealthIndicators).Set("_maskIndicators", MaskIcons)
            .Set("_selectedIndicators", SelectedIndicators).Set("_masks", Masks);
        new GameObject().AddComponent<InitAudioMixer>().Set("_audioMixer", Mixer);
        // Index 0 is master, 1 music, 2 sfx; the Clicks entries use the same indices.
        Sliders = Enumerable.Range(0, 3).Select(_ => new GameObject().AddComponent<Slider>()).ToArray();
        Audio = new GameObject().AddComponent<AudioSetter>().Set("_masterSlider", Sliders[0]).Set("_musicSlider", Sliders[1]).Set("_sfxSlider", Sliders[2]);
    }

    /// <summary>One frame: the words are the keys held in it and the clicks made in it.</summary>
    public static void Frame(string line)
    {
        // Each word is both a key to hold and a click to make. "option 2" gives the words option
        // and 2, and a word that is neither is ignored.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Hold runs before the frame, so a key first named in this line counts as pressed this
        // frame. A key named on consecutive lines counts as pressed only on the first.
        Keyboard.current.Hold(words);
        // Each frame is 0.1 s. The clicks run inside it, after Awake and Start and before Update.
        SceneManager.RunFrame(0.1f, () =>
        {
            for (int i = 0; i < words.Length; i++)
            {
                if (Clicks.TryGetValue(words[i], out var click))
                {
                    // The argument is the next word if it parses as a number, else 0. "master
                    // 0.25" passes 0.25, and a bare "option" passes 0, which finds no button. The
                    // number word is also looked up as a click, but matches none.
                    click(i + 1 < words.Length && float.TryParse(words[i + 1], out var value) ? value : 0);
                }
            }
        });
    }

    public static string Screen()
    {
        // Names the masks whose indicator at the same index is active: active flags true, true,
        // false, false give "Blank,Virtue".
        string Shown(List<GameObject> indicators) => string.Join(",", Masks.Where((_, i) => indicators[i].activeSelf));
        // GetFloat fails for a parameter never set, which prints as "-".
        var mixer = string.Join("/", new[] { "MasterVolume", "MusicVolume", "SFXVolume" }.Select(name => Mixer.GetFloat(name, out var db) ? db.ToString("0.00") : "-"));
        // A flipped sprite prints as facing right: pressing d flips it.
        var screen = $"x={Player.transform.position.x:0.00} facing={(Player.GetComponent<SpriteRenderer>().flipX ? "right" : "left")} camera={Camera.transform.position.x:0.00}"
            + $" lost={string.Concat(HealthIndicators.Select(o => o.activeSelf ? "x" : "."))} masks={Shown(MaskIcons)} selected={Shown(SelectedIndicators)}"
            + $" fade={Fade.alpha:0.00} mixer={mixer} loads={Loads}";
        // The line and buttons appear only while the panel is shown. Buttons are numbered among
        // the visible ones, which are the first ones, since DialogueUI hides only trailing
        // buttons.
        return Dialogue.gameObject.activeSelf
            ? screen + $" | {Line.text}" + string.Concat(Buttons.Where(b => b.gameObject.activeSelf).Select((b, i) => $" [{i + 1}] {b.Text.text}"))
            : screen;
    }

    private static void Click(UIButtonExtension button)
    {
        // A click on a hidden panel, a missing button or a hidden button does nothing, so "option
        // 3" on a one-option line is ignored.
        if (Dialogue.gameObject.activeSelf && button != null && button.gameObject.activeSelf)
        {
            button.Button.onClick.Invoke();
        }
    }

    /// <summary>
    /// A bare marker object at x on the ground line, used for the boundaries and the NPC.
    /// </summary>
    private static Transform At(float x)
    {
        var transform = new GameObject().transform;
        transform.position = new Vector3(x, 0, 0);
        return transform;
    }

    private static List<GameObject> Hidden(int count) => Enumerable.Range(0, count).Select(_ =>
    {
        var indicator = new GameObject();
        // Indicators start inactive.
        indicator.SetActive(false);
        return indicator;
    }).ToList();
}
