/*
 * Plays background music and UI and effect sounds through two AudioSources on the main camera,
 * with separate on/off flags and volumes for music and effects. Start sets the defaults, takes the
 * camera's existing AudioSource for music, adds a second one for UI sounds, loads every clip from
 * Resources and starts the theme. Most other methods use those sources, so they need Start to have
 * run first. Callers reach the single component through the instance property.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    private static AudioManager _instance = null;

    public bool fxEnabled;
    public bool musicEnabled;

    public float fxVolume;
    public float musicVolume;


    public AudioSource AudioSourceMusic;
    public AudioSource AudioSourceUI;

    AudioClip button_1;
    AudioClip button_confirm;
    AudioClip button_mute;

    AudioClip fx_success;
    AudioClip fx_fail;

    // Use this for initialization
    void Start() {

        fxEnabled = true;
        musicEnabled = true;

        fxVolume = 0.7f;
        musicVolume = 0.8f;


        AudioSourceMusic = Camera.main.GetComponent<AudioSource>();
        // Music starts muted when GameManager.instance.preference_Music is false; muting leaves
        // musicEnabled untouched.
        AudioSourceMusic.mute = !GameManager.instance.preference_Music;
        AudioSourceUI = Camera.main.gameObject.AddComponent<AudioSource>();
        AudioSourceUI.volume = 0.8f;



        button_1 = Resources.Load("button_1", typeof(AudioClip)) as AudioClip;
        button_confirm = Resources.Load("button_confirm", typeof(AudioClip)) as AudioClip;
        button_mute = Resources.Load("button_mute", typeof(AudioClip)) as AudioClip;

        fx_success = Resources.Load("confirm",  typeof(AudioClip)) as AudioClip;
        fx_fail = Resources.Load("fail", typeof(AudioClip)) as AudioClip;

        // A clip that fails to load comes back null; playMusic still assigns it but skips Play.
        playMusic(Resources.Load("linia_theme", typeof(AudioClip)) as AudioClip);

    }

    // Update is called once per frame
    void Update() {
    }

    //singleton stuff
    public static AudioManager instance {
        get {
            // On first access, creates a GameObject named AudioManager, adds this component and
            // keeps it across scene loads. Its Start runs later, not inside this getter.
            if (_instance == null) {
                GameObject go = new GameObject();
                go.name = "AudioManager";
                _instance = go.AddComponent<AudioManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
        private set {

        }
    }

    public void setMusicVolume(float volume) {
        musicVolume = volume;
        AudioSourceMusic.volume = musicVolume;
    }

    /// <summary>
    /// Effects play only when fxEnabled is set and a source is given. The source's own volume is
    /// then set to fxVolume.
    /// </summary>
    private bool preLaunchFX(AudioSource suorce) {
        if (!fxEnabled || suorce==null) {
            return false;
        }
        suorce.volume = fxVol();
        return true;
    }

    private bool preLaunchMusic() {
        if (!musicEnabled) {
            return false;
        }
        AudioSourceMusic.volume = musicVolume;
        return true;
    }

    public void playMusic(AudioClip clip) {
        if (preLaunchMusic()) {
            AudioSourceMusic.loop = true;
            AudioSourceMusic.clip = clip;
            if (clip != null) {
                AudioSourceMusic.Play();
            }
        }
    }

    public void substituteMusic(AudioClip clip) {
        Debug.Log("ANIMATE MUsIC"); 
        // Each step moves the music volume toward 0 by fraction t of the gap left, starting from
        // the already lowered value. The completion callback switches to the new clip through
        // playMusic and restores musicVolume.
        AnimationHelper.Animate(Time.time, 2, (t) => {
            AudioSourceMusic.volume = Mathf.Lerp(AudioSourceMusic.volume, 0, t);
        },
        () => {
            Debug.Log("finish");
            playMusic(clip);
            AudioSourceMusic.volume = musicVolume;
        });
    }
    public void playUI(AudioClip clip) {
        if (clip != null && AudioSourceUI!=null) {
            AudioSourceUI.PlayOneShot(clip, fxVol());
        }
    }

    /// <summary>
    /// Codes 1 to 5 select button_1, button_confirm, button_mute, fx_success and fx_fail; any other
    /// number plays nothing. With the defaults, playButton(2) plays at source volume 0.8 scaled by
    /// 0.7.
    /// </summary>
    public void playButton(int button) {
        switch (button) {
            case 1:  AudioSourceUI.PlayOneShot(button_1, fxVol());
                break;

            case 2:  AudioSourceUI.PlayOneShot(button_confirm, fxVol());
                break;

            case 3:AudioSourceUI.PlayOneShot(button_mute, fxVol());
                break;

            case 4:  AudioSourceUI.PlayOneShot(fx_success, fxVol());
                break;

            case 5:   AudioSourceUI.PlayOneShot(fx_fail, fxVol());
                break;

            default: break;
        }
    }

    public void playFX(AudioSource source, AudioClip clip) {
        if (preLaunchFX(source)) {
            if (clip != null && source != null) {
                // PlayOneShot scales the source volume set in preLaunchFX, so with the defaults
                // the clip plays at 0.7 × 0.7 = 0.49.
                source.PlayOneShot(clip, fxVol());
            }
        }
    }



    /// <summary>
    /// Only mutes: musicEnabled and the current clip stay as they are, and playMusic() with no
    /// argument unmutes again.
    /// </summary>
    public void stopMusic() {
        AudioSourceMusic.mute = true;
    }

    public void playMusic() {
        AudioSourceMusic.mute = false;
    }

    public bool isMusicMute() {
        return AudioSourceMusic.mute;
    }

    public bool isFxEnabled() {
        return fxEnabled;
    }

    public bool isMusicEnabled() {
        return musicEnabled;
    }
    public float fxVol() {
        return fxVolume;
    }
    public float musicVol() {
        return musicVolume;
    }
}
