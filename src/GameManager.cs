/*
 * Keeps one persistent game-state object holding the current level and section names and the music
 * preference, which is read from PlayerPrefs at Start and written back whenever it changes.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    private static GameManager _instance = null;
    private const string musicPrefKey = "Music";

    public string currentLevel = string.Empty;
    public string currentSection = string.Empty;

    public bool preference_Music = true;

    /// <summary>
    /// Asks LevelsManager to build its levels list when this component wakes, before Start.
    /// </summary>
    void Awake() {
        LevelsManager.instance.buildLevelsList();
    }
    // Use this for initialization
    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A stored 1 means music on and any other stored value means off; with no saved key, or
        // before Start runs, the field keeps its default true.
        if (PlayerPrefs.HasKey(musicPrefKey)) {
            preference_Music = PlayerPrefs.GetInt(musicPrefKey) == 1 ? true : false;
        }

    }

    // Update is called once per frame
    void Update() {

    }

    //singleton stuff
    public static GameManager instance {
        get {
            if (_instance == null) {
                GameObject go = new GameObject();
                go.name = "GameManager";
                _instance = go.AddComponent<GameManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
        private set {

        }
    }

    public void setUserPreference_Music(bool musicOn) {
        Debug.Log("Set preference: \t\t\t\t\t\t\t\tMusic->" + musicOn);
        PlayerPrefs.SetInt(musicPrefKey, (musicOn == true ? 1 : 0));
        preference_Music = musicOn;
    }
}
