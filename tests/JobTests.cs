/*
 * Plays the game through the engine, one job per test, and checks what the player would see, hear
 * and keep: sprites, colours, scales, scenes, sounds, log lines and stored preferences. Most tests
 * build the demo scene, feed screen-pixel input, then run frames for wall-clock seconds before
 * asserting, so each wait must outlast the delay it tests. Others build only the objects one
 * behaviour needs and call it directly. The base constructor's reset also drops earlier
 * sceneLoaded handlers, so handlers added here last one test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test for each job of ../shared/jobs.md.
public class JobTests : GameTest {

    /// <summary>
    /// Stands in for the scene's Logic object; OnExit is private and called by nothing here, so a
    /// count of one shows it was reached by name as a message.
    /// </summary>
    class LogicProbe : MonoBehaviour {
        public int exits;
        void OnExit() => exits++;
    }

    /// <summary>
    /// Music is stored as 0 before Start, so the theme must start muted; the eight counts are the
    /// levels each section is expected to hold.
    /// </summary>
    [Fact]
    public void StartGame_BuildsSectionsAndPlaysThemeMutedByPreference() {
        PlayerPrefs.SetInt("Music", 0);
        DemoScene.Start();
        Engine.Frame();
        Assert.Equal(new[] { 7, 7, 7, 9, 8, 9, 10, 9 }, Enumerable.Range(0, 8).Select(i => LevelsManager.instance._levels["Section_" + i].Count));
        AudioSource music = AudioManager.instance.AudioSourceMusic;
        Assert.Equal("linia_theme", music.lastPlayed.name);
        Assert.True(music.isPlaying && music.loop && music.mute);
        Assert.Equal(0, Tagged("Menu").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void OpenLevel_LeavesTheOldSceneAndSetsUpTheLevel() {
        LogicProbe logic = new GameObject("Logic") { tag = "Logic" }.AddComponent<LogicProbe>();
        SpriteRenderer mask = null;
        // Added before DemoScene.Start, so at the level load it runs ahead of fillLevel; the grey
        // mask is expected to take the camera's background colour.
        SceneManager.sceneLoaded += (scene, mode) => {
            mask = new GameObject("Mask") { tag = "GameShape" }.AddComponent<SpriteRenderer>();
            mask.color = Color.gray;
        };
        DemoScene.Start();
        Animator camera = Camera.main.GetComponent<Animator>();
        // Start has already sent OnExit and set ExitScene before any frame ran.
        Assert.Equal(1, logic.exits);
        Assert.True(camera.GetBool("ExitScene"));
        // At 0.7 s the level is not loaded; by 1.4 s it is active, the camera has switched to
        // EnterScene and the curtain is hidden.
        Engine.Run(0.7f);
        Assert.False(Loaded("Section_0_1"));
        Engine.Run(0.7f);
        Assert.Equal("Section_0_1", SceneManager.GetActiveScene().name);
        Assert.True(camera.GetBool("EnterScene") && !camera.GetBool("ExitScene"));
        Assert.False(Tagged("Sipario").GetComponent<Animator>().GetBool("Visible"));
        // The background is not yet the goal's grey and the mask follows it; 1.5 s later it
        // reaches the backgroundColor fillLevel gives the goal.
        Assert.NotEqual(Color.gray, Camera.main.backgroundColor);
        Assert.Equal(Camera.main.backgroundColor, mask.color);
        Engine.Run(1.5f);
        Assert.Equal(Color.gray, Camera.main.backgroundColor);
        Assert.Equal("dot dot dot", Dots());
        Assert.Equal(new[] { Color.red, Color.green, Color.blue }, Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.gameObject.name == "Dot").Select(s => s.color));
        Assert.Equal(Color.white, Tagged("RestartBtn").GetComponent<SpriteRenderer>().color);
        Assert.Equal(0.25f, Scale("PauseBtn"));

        // first must compare equal to null once Section_0_1 is unloaded, since UnloadScene
        // destroys its objects.
        Goal first = Level;
        LevelsManager.instance.loadLevel("Section_0", "2");
        Engine.Run(1.2f);
        Assert.True(Loaded("Section_0_2") && !Loaded("Section_0_1") && first == null);

        // A level the section lacks logs an error and leaves currentLevel at 2.
        LevelsManager.instance.loadLevel("Section_0", "99");
        Assert.Contains("Scene Section_0-99 doesn't exist", errors.ToString());
        Assert.Equal("2", LevelsManager.instance.currentLevel);
    }

    /// <summary>
    /// DrawLine(20, 700) sweeps left to right across the shapes at x -2, 0 and 2, red, green, blue,
    /// the goal's own order, so every colour matches.
    /// </summary>
    [Fact]
    public void Solve2DLevel_MatchesEveryColourAndUnlocksNext() {
        StartLevel();
        DrawLine(20, 700);
        Engine.Run(1.3f);
        GameObject[] points = GameObject.FindGameObjectsWithTag("MatchPoint");
        // Child 1 is Fill, as DemoScene adds Ring then Fill; the first point lands near the red
        // shape at x -2.
        Assert.Equal(new[] { Color.red, Color.green, Color.blue }, points.Select(p => p.transform.GetChild(1).GetComponent<SpriteRenderer>().color));
        Assert.InRange(points[0].transform.position.x, -2.5f, -1.5f);
        GameObject[] explosions = GameObject.FindGameObjectsWithTag("Explosion");
        Assert.Equal(new[] { Color.red, Color.green, Color.blue }, explosions.Select(e => e.GetComponent<Renderer>().material.color));
        Assert.All(explosions, e => Assert.Equal(10, e.GetComponent<ParticleSystem>().particleCount));
        Assert.Equal("dotV dotV dotV", Dots());
        Assert.Equal("confirm", Sound);
        Assert.Equal(0.25f, Scale("NextLevelBtn"));
        Assert.False(Tagged("NextLevelBtn").GetComponent<NextLevelScript>().locked);
        GameObject image = Tagged("SuccessFailImage");
        Assert.Equal("success", image.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, image.transform.localScale.x);
        Assert.Contains("SECTION AND LEVEL passed Section_0 - 1", log.ToString());
        // Level 1 is not the last of Section_0, so no achievement is reported.
        Assert.Empty(Social.reports);
    }

    /// <summary>
    /// From 700 to 20 the line meets blue, green, red; against the goal red, green, blue only the
    /// middle matches, giving dotX dotV dotX.
    /// </summary>
    [Fact]
    public void Fail2DLevel_InAnotherOrderShowsCrossesAndRestart() {
        StartLevel();
        DrawLine(700, 20);
        Engine.Run(1.3f);
        Assert.Equal("dotX dotV dotX", Dots());
        Assert.Equal("fail", Sound);
        Assert.Equal(0.25f, Scale("RestartBtn"));
        Assert.Equal(0, Scale("NextLevelBtn"));
        Assert.Equal("failure", Tagged("SuccessFailImage").GetComponent<SpriteRenderer>().sprite.name);
    }

    /// <summary>
    /// A press and release 5 pixels apart must draw nothing: no pause, neither Restart nor Next
    /// shown.
    /// </summary>
    [Fact]
    public void TouchRules_ShortLineIgnoredAndHeldLineExpires() {
        StartLevel();
        TouchScript touch = Level.GetComponent<TouchScript>();
        Play("down 100 640", "up 105 640");
        Engine.Run(1);
        Assert.False(touch.pause);
        Assert.Equal(0, Scale("RestartBtn") + Scale("NextLevelBtn"));

        // A press with no release keeps the line open; after 1 s the time bar's end lies between
        // -2 and 2 and the line reaches x 2.66, and 1.2 s later it has collapsed to 0, so the late
        // release matches nothing.
        Play("down 20 640", "move 700 640");
        Engine.Run(1);
        Vector3 bar = Tagged("LineTime").GetComponent<LineRenderer>().GetPosition(1);
        Assert.InRange(bar.x, -2f, 2f);
        Assert.Equal(2.66f, Tagged("Line").GetComponent<LineRenderer>().GetPosition(1).x, 2);
        Engine.Run(1.2f);
        Assert.Equal(0, Tagged("Line").GetComponent<LineRenderer>().GetPosition(1).x);
        Play("up 700 640");
        Engine.Run(1);
        Assert.False(touch.pause);
        Assert.Empty(GameObject.FindGameObjectsWithTag("MatchPoint"));
    }

    /// <summary>
    /// Runs once with TouchScript in 3D mode and once with it disabled and TouchScript3D added.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Solve3DLevel_ReadsTheMaterialsUnderTheLine(bool withTouchScript3D) {
        DemoScene.Start();
        // Start only schedules the load, so this handler, added after it, still runs at the load,
        // after fillLevel. Colours move to the mesh materials and sprites turn white, so a match
        // can only come from the materials.
        SceneManager.sceneLoaded += (scene, mode) => {
            foreach (GameObject shape in GameObject.FindGameObjectsWithTag("GameShape")) {
                shape.AddComponent<Collider>();
                shape.AddComponent<MeshRenderer>().materials[0].color = shape.GetComponent<SpriteRenderer>().color;
                shape.GetComponent<SpriteRenderer>().color = Color.white;
            }
            TouchScript touch = Level.GetComponent<TouchScript>();
            touch.is3DLevel = true;
            if (withTouchScript3D) {
                touch.enabled = false;
                touch.gameObject.AddComponent<TouchScript3D>();
            }
        };
        Engine.Run(1.6f);
        DrawLine(20, 700);
        Engine.Run(1.3f);
        Assert.Equal("dotV dotV dotV", Dots());
        Assert.Equal(0.25f, Scale("NextLevelBtn"));
    }

    /// <summary>
    /// After the failed try the shapes' Animator speed is 0; TapButton hits Restart, the only
    /// button shown.
    /// </summary>
    [Fact]
    public void RestartLevel_ClearsTheTryAndResumes() {
        StartLevel();
        DrawLine(700, 20);
        Engine.Run(1.3f);
        Assert.Equal(0, ShapeAnimatorSpeed);
        TapButton();
        // Half a second later the try is cleared and input and shapes run again.
        Engine.Run(0.5f);
        Assert.Equal("button_mute", Sound);
        Assert.Equal(0.25f, Scale("PauseBtn"));
        Assert.Equal(0, Scale("RestartBtn"));
        Assert.Equal("dot dot dot", Dots());
        Assert.Empty(GameObject.FindGameObjectsWithTag("MatchPoint"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Explosion"));
        Assert.False(Level.GetComponent<TouchScript>().pause);
        Assert.Equal(1, ShapeAnimatorSpeed);
    }

    /// <summary>
    /// Progress is stored at the tap, before Section_0_2 replaces Section_0_1 1.2 s later.
    /// </summary>
    [Fact]
    public void NextLevel_StoresProgressAndOpensTheNextLevel() {
        StartLevel();
        DrawLine(20, 700);
        Engine.Run(1.3f);
        TapButton();
        Assert.Equal("button_confirm", Sound);
        Assert.Equal(1, LevelsManager.instance.getSectionProgress("Section_0"));
        Engine.Run(1.2f);
        Assert.True(Loaded("Section_0_2") && !Loaded("Section_0_1"));
    }

    /// <summary>
    /// Restoring Section_2 level 3 must give 100 to the two earlier sections, 3 to Section_2 and 0
    /// beyond; only a higher level is a new record.
    /// </summary>
    [Fact]
    public void SavedProgress_RestoredComparedAndKeptAcrossARestart() {
        _ = GameManager.instance;
        LevelsManager levels = LevelsManager.instance;
        levels.restoreGameState("Section_2", "3");
        Assert.Equal(new[] { 100, 100, 3, 0 }, Enumerable.Range(0, 4).Select(i => levels.getSectionProgress("Section_" + i)));
        Assert.Equal(2, levels.unlockedSection);
        Assert.True(levels.IsNewRecord("Section_2", "4"));
        Assert.False(levels.IsNewRecord("Section_2", "3"));

        // Reset makes PlayerPrefs read their file again, so the values must come back from it, as
        // after a restart.
        Engine.Reset();
        _ = GameManager.instance;
        Assert.Equal(2, LevelsManager.instance.unlockedSection);
        Assert.Equal(3, LevelsManager.instance.getSectionProgress("Section_2"));
    }

    /// <summary>
    /// TapButton hits Pause: the menu shows, Pause moves to x -100, input pauses and the animators
    /// stop.
    /// </summary>
    [Fact]
    public void PauseMenu_PausesUntilDismissedThenEscapeLeaves() {
        StartLevel();
        TouchScript touch = Level.GetComponent<TouchScript>();
        CanvasGroup menu = Tagged("Menu").GetComponent<CanvasGroup>();
        TapButton();
        Engine.Run(1);
        Assert.Equal("button_mute", Sound);
        Assert.True(menu.alpha == 1 && menu.interactable);
        Assert.Equal(-100, Tagged("PauseBtn").transform.position.x);
        Assert.True(touch.pause);
        Assert.Equal(0, ShapeAnimatorSpeed);

        // The first escape, with the menu open, only closes it; the second leaves the level for
        // SectionsContainer.
        Play("key escape");
        Engine.Run(1);
        Assert.True(menu.alpha == 0 && !menu.interactable);
        Assert.Equal(0.25f, Scale("PauseBtn"));
        Assert.Equal("dot dot dot", Dots());
        Assert.False(touch.pause);
        Assert.Equal(1, ShapeAnimatorSpeed);

        Play("key escape");
        Engine.Run(1.2f);
        Assert.True(Loaded("SectionsContainer") && !Loaded("Section_0_1"));
    }

    /// <summary>
    /// Only the main scene is built, so navigation starts from Main, which is never unloaded.
    /// hideSipario before each show makes the curtain state read after it come from that call
    /// alone.
    /// </summary>
    [Fact]
    public void SceneNavigation_LoadsEachSceneAfterASecond() {
        DemoScene.BuildMainScene();
        SceneDirector director = SceneDirector.instance;
        Engine.Frame();
        Animator curtain = Tagged("Sipario").GetComponent<Animator>();
        var shows = new (Action show, string scene, bool curtain)[] {
            (director.showSectionSelector, "SectionsContainer", true), (director.showSplash, "Splash", true),
            (director.showPreIntro, "PreIntro", false), (director.showIntro, "Intro", true),
            (director.showSettings, "Settings", true), (director.showCredits, "Credits", true),
            (director.showFinal, "Final", true), (() => director.showSection("Section_3"), "Section_3", false)
        };
        string previous = "Main";
        foreach (var (show, scene, withCurtain) in shows) {
            director.hideSipario();
            show();
            Assert.Equal(withCurtain, curtain.GetBool("Visible"));
            // Just over a second later the scene must be loaded and the previous one, unless Main,
            // unloaded.
            Engine.Run(1.05f);
            Assert.True(Loaded(scene) && (previous == "Main" || !Loaded(previous)), scene);
            previous = scene;
        }
    }

    /// <summary>
    /// playButton takes 1 to 5, mapped in order to the five clip names, each at volume 0.7.
    /// </summary>
    [Fact]
    public void SoundAndMusic_PlayAtTheirVolumesAndKeepThePreference() {
        DemoScene.BuildMainScene();
        Engine.Frame();
        AudioManager audio = AudioManager.instance;
        string[] buttons = { "button_1", "button_confirm", "button_mute", "confirm", "fail" };
        for (int i = 0; i < buttons.Length; i++) {
            audio.playButton(i + 1);
            Assert.Equal(buttons[i], Sound);
            Assert.Equal(0.7f, audio.AudioSourceUI.lastVolume);
        }
        AudioClip click = new AudioClip { name = "click" };
        audio.playUI(click);
        Assert.Equal("click", Sound);
        AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
        // With effects off nothing plays; a null source must not throw; with effects on the clip
        // plays at 0.7.
        audio.fxEnabled = false;
        audio.playFX(source, click);
        Assert.Null(source.lastPlayed);
        audio.fxEnabled = true;
        audio.playFX(null, click);
        audio.playFX(source, click);
        Assert.True(source.lastPlayed == click && source.volume == 0.7f);

        audio.stopMusic();
        Assert.True(audio.isMusicMute());
        audio.playMusic();
        Assert.False(audio.isMusicMute());
        audio.setMusicVolume(0.5f);
        Assert.Equal(0.5f, audio.AudioSourceMusic.volume);
        // The fade keeps the old clip for the first second, volume at most 0.45; by 2.2 s the new
        // clip plays at the 0.5 set before.
        AudioClip theme = new AudioClip { name = "theme" };
        audio.substituteMusic(theme);
        Engine.Run(1);
        Assert.InRange(audio.AudioSourceMusic.volume, 0, 0.45f);
        Assert.Equal("linia_theme", audio.AudioSourceMusic.clip.name);
        Engine.Run(1.2f);
        Assert.True(audio.AudioSourceMusic.clip == theme && audio.AudioSourceMusic.volume == 0.5f);

        // The Music preference survives Reset through the PlayerPrefs file, so the rebuilt
        // AudioManager starts muted.
        GameManager.instance.setUserPreference_Music(false);
        Engine.Reset();
        DemoScene.BuildMainScene();
        Engine.Frame();
        Assert.True(AudioManager.instance.isMusicMute());
    }

    [Fact]
    public void Localization_TranslatesEachLanguageAndLocalizesComponents() {
        // Reset sets English, so each language is set after it and a fresh LocalizationManager
        // must translate Resume into it.
        var resume = new Dictionary<SystemLanguage, string> {
            { SystemLanguage.English, "resume" }, { SystemLanguage.Italian, "riprendi" }, { SystemLanguage.German, "übernehmen" },
            { SystemLanguage.Spanish, "recuperar juego" }, { SystemLanguage.French, "reprendre" },
            { SystemLanguage.Russian, "возобновить" }, { SystemLanguage.Japanese, "休止" }
        };
        foreach (var pair in resume) {
            Engine.Reset();
            Application.systemLanguage = pair.Key;
            Assert.Equal(pair.Value, LocalizationManager.instance.localizeText("Resume"));
        }

        // The loop leaves Japanese, the last pair added, hence the ja folder. Resources.Load
        // builds an asset holding only its name, so a new Sprite with the same name shows the
        // swap.
        PlaceLocalizedSprite("ja", "title");
        GameObject button = new GameObject("Button");
        Sprite english = new Sprite { name = "title" };
        button.AddComponent<SpriteRenderer>().sprite = english;
        GameObject label = new GameObject("Label");
        label.transform.parent = button.transform;
        label.AddComponent<Text>().text = "Credits";
        // Adding the component translates the child Text and swaps the sprite at once, with no
        // frame run.
        button.AddComponent<LocalizeComponentScript>();
        Assert.Equal("制作者", label.GetComponent<Text>().text);
        Sprite localized = button.GetComponent<SpriteRenderer>().sprite;
        Assert.True(localized != english && localized.name == "title");
    }

    /// <summary>
    /// shapes holds, in order, the rotation, scale, keypoints, keypoint rotation, follower,
    /// repulser and colour-switcher shapes; the PositionTween shape is taken out and checked alone.
    /// </summary>
    [Fact]
    public void ShapeAnimations_RunPauseAndResumeWhereTheyWere() {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var shapes = new List<GameObject>();
        GameObject Shape(float x) {
            GameObject go = new GameObject("Shape") { tag = "GameShape" };
            go.transform.position = new Vector3(x, 0, 0);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>();
            go.AddComponent<Rigidbody2D>();
            shapes.Add(go);
            return go;
        }
        PositionTween move = Shape(0).AddComponent<PositionTween>();
        move.startPosition = new Vector2(-1, 0);
        move.duration = 0.3f;
        GameObject moved = shapes[0];
        shapes.Clear();
        RotationTween turn = Shape(0).AddComponent<RotationTween>();
        turn.finalRotation = 90;
        turn.repeat = true;
        ScaleTween grow = Shape(0).AddComponent<ScaleTween>();
        grow.startScale = new Vector2(1, 1);
        grow.finalScale = new Vector2(3, 3);
        grow.repeat = true;
        grow.delay = 0.2f;
        GameObject keypoint = new GameObject("Keypoint");
        keypoint.transform.parent = Shape(0).transform;
        keypoint.transform.position = new Vector3(5, 0, 0);
        keypoint.transform.parent.gameObject.AddComponent<KeypointsTween>();
        Shape(0).AddComponent<KeypointsRotation>().steps = new float[] { 0, 90 };
        Shape(0).AddComponent<FingerFollower>().speed = 1;
        FingerRepulse repulse = Shape(0.5f).AddComponent<FingerRepulse>();
        repulse.radius = 2;
        repulse.speed = 0.5f;
        ColorSwitcher colours = Shape(0).AddComponent<ColorSwitcher>();
        colours.colors = new List<Color> { Color.red, Color.blue };
        colours.interval = 0.1f;
        string[] State() => shapes.Select(s => $"{s.transform.position}{s.transform.localEulerAngles}{s.transform.localScale}{s.GetComponent<SpriteRenderer>().color}").ToArray();
        string[] start = State();

        GameObject hand = new GameObject("Hand");
        hand.AddComponent<TutorialPositionTween>().startPosition = new Vector2(0, -2);

        // A tween that does not repeat calls its completion once; a rotation starts from the angle it finds.
        int completions = 0;
        // Once starts at 30 degrees; its three tweens and the PositionTween each last 0.3 s, so
        // four completions are due within the 0.6 s run.
        GameObject once = new GameObject("Once");
        once.transform.localEulerAngles = new Vector3(0, 0, 30);
        RotationTween onceTurn = once.AddComponent<RotationTween>();
        onceTurn.finalRotation = 90;
        ScaleTween onceGrow = once.AddComponent<ScaleTween>();
        TutorialPositionTween onceHand = once.AddComponent<TutorialPositionTween>();
        onceTurn.duration = onceGrow.duration = onceHand.duration = 0.3f;
        foreach (UnityEvent done in new[] { move.CompletionCallback, onceTurn.CompletionCallback, onceGrow.CompletionCallback, onceHand.CompletionCallback }) {
            done.AddListener(() => completions++);
        }
        // After one frame the angle is still about 30: rotation starts from the angle it finds.
        Engine.Frame();
        Assert.InRange(once.transform.localEulerAngles.z, 29.9f, 30.1f);

        // No Release follows, so the button stays held through every later frame and the follower
        // and repulser act all run long.
        Engine.Press(360, 768);
        Engine.Run(0.6f);
        Assert.InRange(hand.transform.position.y, -1.9f, -1);
        Assert.True(completions == 4 && moved.GetComponent<PositionTween>() == null);
        Assert.Equal(Vector3.zero.ToString(), moved.transform.position.ToString());
        Assert.All(State().Zip(start), pair => Assert.NotEqual(pair.Second, pair.First));
        // At speed 1 for about 0.6 s the follower climbs 0.3 to 0.9; the repulser at x 0.5, inside
        // radius 2, is pushed right at 0.5 a second.
        Assert.InRange(shapes[0].transform.localEulerAngles.z, 5, 60);
        Assert.InRange(shapes[4].transform.position.y, 0.3f, 0.9f);
        Assert.InRange(shapes[5].transform.position.x, 0.52f, 1.5f);

        // While paused nothing moves for 0.3 s, animators run at 0 and bodies are kinematic.
        UtilsScript.pauseShapesAnimation();
        string[] paused = State();
        float angle = shapes[0].transform.localEulerAngles.z;
        Engine.Run(0.3f);
        Assert.Equal(paused, State());
        Assert.All(shapes, s => Assert.True(s.GetComponent<Animator>().speed == 0 && s.GetComponent<Rigidbody2D>().isKinematic));

        UtilsScript.resumeShapesAnimation();
        Engine.Run(0.3f);
        // The colour shape is left out: it alternates two colours every 0.1 s, so after an even
        // number of switches it can match its paused colour.
        Assert.All(State().Zip(paused).SkipLast(1), pair => Assert.NotEqual(pair.Second, pair.First));
        Assert.InRange(shapes[0].transform.localEulerAngles.z, angle + 1, angle + 30);
        Assert.All(shapes, s => Assert.True(s.GetComponent<Animator>().speed == 1 && !s.GetComponent<Rigidbody2D>().isKinematic));

        UtilsScript.animateOutFromScene(shapes[6]);
        Vector3 before = shapes[6].transform.position;
        Engine.Run(0.3f);
        Assert.Null(shapes[6].GetComponent<Animator>());
        Assert.NotEqual(before.ToString(), shapes[6].transform.position.ToString());
    }

    /// <summary>
    /// With NX 2 and NY 3 the test expects 4 by 5 = 20 points, 20 - 2*3 = 14 of them frozen, and
    /// 3*5 + 4*4 = 31 springs, each with its own line; the inactive template is not counted.
    /// </summary>
    [Fact]
    public void JellyBackground_BuildsASpringGridAfterASecond() {
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameObject point = new GameObject("Point");
        point.AddComponent<Rigidbody2D>();
        point.SetActive(false);
        JellyBackgroundScript jelly = new GameObject("Jelly").AddComponent<JellyBackgroundScript>();
        jelly.point = point;
        jelly.NX = 2;
        jelly.NY = 3;
        Engine.Run(0.6f);
        Assert.Empty(Object.FindObjectsOfType<Rigidbody2D>());
        Engine.Run(0.6f);
        Rigidbody2D[] points = Object.FindObjectsOfType<Rigidbody2D>();
        Assert.Equal(4 * 5, points.Length);
        Assert.Equal(4 * 5 - 2 * 3, points.Count(p => p.constraints == RigidbodyConstraints2D.FreezePosition));
        Assert.Equal(3 * 5 + 4 * 4, Object.FindObjectsOfType<SpringJoint2D>().Length);
        Assert.Same(points[1], points[0].GetComponent<SpringJoint2D>().connectedBody);
        LineRenderer[] lines = Object.FindObjectsOfType<LineRenderer>();
        Assert.Equal(3 * 5 + 4 * 4, lines.Length);
        // One frame after the first point moves, the first line's ends must sit on the first two
        // points.
        points[0].transform.position = new Vector3(-9, -9, 1);
        Engine.Frame();
        Assert.Equal(points[0].transform.position, lines[0].GetPosition(0));
        Assert.Equal(points[1].transform.position, lines[0].GetPosition(1));
    }

    /// <summary>
    /// The link sits at world y 3 under screen point (360, 1024); released at y 200, off the
    /// pressed collider, no OnMouseUpAsButton comes and nothing opens.
    /// </summary>
    [Fact]
    public void LinkButton_GreyWhilePressedOpensItsUrlOnRelease() {
        DemoScene.BuildMainScene();
        Engine.Frame();
        GameObject link = new GameObject("Link");
        link.transform.position = new Vector3(0, 3, 0);
        SpriteRenderer sprite = link.AddComponent<SpriteRenderer>();
        link.AddComponent<Collider2D>();
        GoToURL goToURL = link.AddComponent<GoToURL>();
        goToURL.url = "https://example.com/linia";
        goToURL.clickSound = new AudioClip { name = "click" };
        Play("down 360 1024", "up 360 200");
        Assert.Null(Application.lastOpenedURL);
        Play("down 360 1024");
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), sprite.color);
        Assert.Equal("click", Sound);
        Play("up 360 1024");
        Assert.Equal("https://example.com/linia", Application.lastOpenedURL);
        Assert.Equal(Color.white, sprite.color);
    }

    /// <summary>
    /// The handlers are called directly; down greys Text, Image and sprite, and up or exit after
    /// down restores white.
    /// </summary>
    [Fact]
    public void MenuButton_PressedColourUntilUpOrExit() {
        GameObject go = new GameObject("Button");
        Image image = go.AddComponent<Image>();
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        GameObject label = new GameObject("Label");
        label.transform.parent = go.transform;
        Text text = label.AddComponent<Text>();
        MenuButton button = go.AddComponent<MenuButton>();
        Color[] Colours() => new[] { text.color, image.color, sprite.color };
        button.OnPointerDown(new PointerEventData());
        Assert.All(Colours(), c => Assert.Equal(Color.gray, c));
        button.OnPointerUp(new PointerEventData());
        Assert.All(Colours(), c => Assert.Equal(Color.white, c));
        button.OnPointerDown(new PointerEventData());
        button.OnPointerExit(new PointerEventData());
        Assert.All(Colours(), c => Assert.Equal(Color.white, c));
    }

    /// <summary>
    /// The first press deactivates the tutorial parent, not just the hand.
    /// </summary>
    [Fact]
    public void TutorialHand_HiddenAtTheFirstPress() {
        GameObject tutorial = new GameObject("Tutorial");
        GameObject hand = new GameObject("Hand");
        hand.transform.parent = tutorial.transform;
        hand.AddComponent<FingerLiner>();
        Engine.Frame();
        Assert.True(tutorial.activeSelf);
        Play("down 100 100");
        Assert.False(tutorial.activeSelf);
    }

    /// <summary>
    /// SendMessage reaches the handlers with no frame run.
    /// </summary>
    [Fact]
    public void CameraEvents_RaiseTheCameraAnimationEvents() {
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<CameraEvents>();
        int starts = 0, ends = 0;
        EventsManager.instance.OnCameraAnimationStart += () => starts++;
        EventsManager.instance.OnCameraAnimationEnd += () => ends++;
        camera.SendMessage("cameraAnimationStart");
        camera.SendMessage("cameraAnimationEnd");
        camera.SendMessage("cameraAnimationEnd");
        Assert.Equal((1, 2), (starts, ends));
    }

    /// <summary>
    /// Only the last level of a section reports, so eight sections give eight reports at 100, in
    /// section order.
    /// </summary>
    [Fact]
    public void Achievements_OnlyTheLastLevelOfASectionReportsIt() {
        _ = GameManager.instance;
        foreach (var pair in LevelsManager.instance._levels) {
            GameCentersManager.instance.LevelPassed(pair.Key, pair.Value[pair.Value.Count - 2]);
            GameCentersManager.instance.LevelPassed(pair.Key, pair.Value[pair.Value.Count - 1]);
        }
        string[] names = { "ALPHA", "BRAVO", "CHARLIE", "DELTA", "ECHO", "FOXTROT", "GOLF", "HOTEL" };
        Assert.Equal(names.Select(n => ("YOUR_ACHIEVEMENT_ID_" + n + "_COMPLETED", 100.0)), Social.reports);
    }
}
