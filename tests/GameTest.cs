using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset engine, an empty PlayerPrefs file and new managers, and plays the demo
// scene of the example as the player would: screen pixels on a 720x1280 screen.
public abstract class GameTest {
    /// <summary>
    /// Takes everything written to Console; tests search it for the passed-level line.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Takes Console errors, such as the message for a missing level scene.
    /// </summary>
    protected readonly StringWriter errors = new StringWriter();

    protected GameTest() {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "linia-tests");
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
        Console.SetError(errors);
    }

    // The first level shown, its shapes given an Animator so that pausing them shows.
    protected static void StartLevel() {
        DemoScene.Start();
        // Subscribed after Start but before the run, because the level scene only loads during
        // Engine.Run.
        SceneManager.sceneLoaded += (scene, mode) => {
            foreach (GameObject shape in GameObject.FindGameObjectsWithTag("GameShape")) {
                shape.AddComponent<Animator>();
            }
        };
        // A level is active about 1.4 s after Start (see the OpenLevel test); 1.6 s leaves a
        // margin.
        Engine.Run(1.6f);
    }

    protected static void Play(params string[] lines) {
        foreach (string line in lines) {
            DemoScene.Play(line);
        }
    }

    // Across the red, green and blue shapes at mid-height; from 700 to 20 it crosses them the other way.
    protected static void DrawLine(int fromX, int toX) => Play($"down {fromX} 640", "move 360 640", $"up {toX} 640");

    // The Restart, Next and Pause buttons all stand at the bottom centre; only the shown one can be hit.
    protected static void TapButton() => Play("down 360 102", "up 360 102");

    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
    /// <summary>
    /// Buttons are hidden at scale 0 and shown at 0.25, so the x scale tells which one is up.
    /// </summary>
    protected static float Scale(string tag) => Tagged(tag).transform.localScale.x;
    /// <summary>
    /// With one level loaded there is a single Goal.
    /// </summary>
    protected static Goal Level => Object.FindObjectsOfType<Goal>()[0];
    protected static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;
    /// <summary>
    /// Throws if the UI source has played nothing yet.
    /// </summary>
    protected static string Sound => AudioManager.instance.AudioSourceUI.lastPlayed.name;
    protected static float ShapeAnimatorSpeed => Tagged("GameShape").GetComponent<Animator>().speed;

    // The sprites of the shown goal dots, the "+" dot last.
    protected static string Dots() => string.Join(" ", Object.FindObjectsOfType<SpriteRenderer>()
        .Where(s => s.gameObject.name == "Dot").Select(s => s.sprite.name));

    /// <summary>
    /// An empty .png under Resources/localization/&lt;language&gt; beside the test binaries; the
    /// localization tests expect a sprite to load from it.
    /// </summary>
    protected static void PlaceLocalizedSprite(string language, string name) {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "localization", language);
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, name + ".png"), "");
    }
}
