// The engine's part that Unity's scene files would play: the objects of the main scene and of a level,
// and input from text lines. The example and the tests share it.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class DemoScene {

    // Builds the main scene and starts the game, opening the first level as the section selector would.
    public static void Start() {
        BuildMainScene();
        LevelsManager.instance.loadLevel("Section_0", "1");
    }

    // The main scene's objects, then the managers: the music preference is read before the music starts.
    public static void BuildMainScene() {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Animator>();
        camera.AddComponent<CameraEvents>();
        new GameObject("Sipario") { tag = "Sipario" }.AddComponent<Animator>();
        new GameObject("Menu") { tag = "Menu" }.AddComponent<CanvasGroup>();
        SceneManager.sceneLoaded += fillLevel;
        _ = GameManager.instance;
        _ = AudioManager.instance;
    }

    // One input line: down X Y, move X Y, up X Y (mouse, screen pixels), key escape, wait S (seconds).
    public static void Play(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        switch (words.Length > 0 ? words[0] : "") {
            case "down": Engine.Press(number(1), number(2)); break;
            case "move": Engine.Move(number(1), number(2)); break;
            case "up": Engine.Release(number(1), number(2)); break;
            case "key": Engine.PressKey(KeyCode.Escape); break;
            case "wait": Engine.Run(number(1)); return;
            default: return;
        }
        Engine.Run(0);
    }

    // The demo layout of every level scene "Section_S_L": red, green and blue shapes across the middle.
    static void fillLevel(Scene scene, LoadSceneMode mode) {
        if (scene.name.Split('_').Length != 3) {
            return;
        }
        shape("Red", Color.red, -2);
        shape("Green", Color.green, 0);
        shape("Blue", Color.blue, 2);

        GameObject root = new GameObject("Level");
        Goal goal = root.AddComponent<Goal>();
        goal.colors = new List<Color> { Color.red, Color.green, Color.blue };
        goal.backgroundColor = Color.gray;
        goal.pointPrefab = prefab("MatchPoint", "MatchPoint", typeof(MatchPoint));
        child(goal.pointPrefab, "Ring");
        child(goal.pointPrefab, "Fill");
        goal.explosionPrefab = prefab("Explosion", "Explosion", typeof(ParticleSystem), typeof(Renderer));
        InitLevel init = root.AddComponent<InitLevel>();
        init.dot = prefab("Dot", "Untagged", typeof(SpriteRenderer), typeof(Animator));
        init.dotNormal = new Sprite { name = "dot" };
        init.dotX = new Sprite { name = "dotX" };
        init.dotV = new Sprite { name = "dotV" };
        init.dotExceeded = new Sprite { name = "dotExceeded" };
        init.dot.GetComponent<SpriteRenderer>().sprite = init.dotNormal;
        root.AddComponent<TouchScript>();
        button(root, "RestartBtn").AddComponent<RestartLevelScript>();
        button(root, "NextLevelBtn").AddComponent<NextLevelScript>();
        button(root, "PauseBtn").AddComponent<PauseScript>();

        GameObject image = new GameObject("SuccessFailImage") { tag = "SuccessFailImage" };
        image.AddComponent<SpriteRenderer>();
        FailureSuccessAnimationScript result = image.AddComponent<FailureSuccessAnimationScript>();
        result.successSprite = new Sprite { name = "success" };
        result.failureSprite = new Sprite { name = "failure" };
        new GameObject("Line") { tag = "Line" }.AddComponent<LineRenderer>();
        new GameObject("LineTime") { tag = "LineTime" }.AddComponent<LineRenderer>();
        new GameObject("FingerTrail") { tag = "FingerTrail" }.AddComponent<TrailRenderer>();
    }

    static void shape(string name, Color color, float x) {
        GameObject go = new GameObject(name) { tag = "GameShape" };
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<SpriteRenderer>().color = color;
        go.AddComponent<Collider2D>();
    }

    // Prefabs are kept inactive; Instantiate makes active copies.
    static GameObject prefab(string name, string tag, params Type[] components) {
        GameObject go = new GameObject(name) { tag = tag };
        foreach (Type type in components) {
            go.AddComponent(type);
        }
        go.SetActive(false);
        return go;
    }

    static void child(GameObject parent, string name) {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        go.transform.parent = parent.transform;
    }

    static GameObject button(GameObject root, string tag) {
        GameObject go = new GameObject(tag) { tag = tag };
        go.transform.parent = root.transform;
        go.AddComponent<SpriteRenderer>().color = Color.gray;
        go.AddComponent<Collider2D>();
        return go;
    }
}
