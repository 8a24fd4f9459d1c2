/*
 * Runs scene changes for the game: it loads each scene additively and unloads the previous one,
 * covering the switch with a curtain Animator and the camera's enter and exit triggers. It also
 * fades a tagged menu CanvasGroup in and out, one step per frame. LevelsManager calls showLevel,
 * showSectionSelector and showFinal, and showLevel writes the level position back into
 * LevelsManager. Most show methods raise the curtain at once and load the scene one second later
 * through a coroutine. Lowering the curtain is left to callers through sceneReady.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneDirector : MonoBehaviour
{
    /// <summary>
    /// Curtain and menu are found by tag in Start, which runs on the first frame after the
    /// component is added. Any show call made earlier finds them still null.
    /// </summary>
    private static SceneDirector _instance = null;

    bool isShowingScene;
    public string currentScene;
    Animator sipario;
    CanvasGroup mainMenu;

    bool enterShowMenu;
    bool enterHideMenu;
    
    
    public int forceSection = -1;
    
    void Start()
    {
        sipario = GameObject.FindGameObjectWithTag("Sipario").GetComponent<Animator>();
        mainMenu = GameObject.FindGameObjectWithTag("Menu").GetComponent<CanvasGroup>();
        mainMenu.alpha = 0;
        mainMenu.blocksRaycasts = false;
        mainMenu.interactable = false;
    }

    /// <summary>
    /// Show wins over hide when both flags are set. Each flag stays on until its fade reaches the
    /// end value.
    /// </summary>
    void Update () {
        if (enterShowMenu) {
            animateMenuToVisibile();
        } else if (enterHideMenu) {
            animateMenuToHide();
        }
    }

    public static SceneDirector instance
    { 
        get 
        {
            if (_instance == null)
            {
                GameObject go = new GameObject();
                go.name = "SceneDirector";
                
                _instance = go.AddComponent<SceneDirector>();
                
                DontDestroyOnLoad(go);
            }
            
            return _instance; 
        }
        private set{}
    }
    
    
  
    void animateMenuToVisibile () {
        // Each frame moves alpha 20 percent of the way to 1: 0.2, 0.36, 0.488 and so on. It passes
        // 0.85 on the ninth frame, so the fade's speed depends on frame rate.
        mainMenu.alpha = Mathf.Lerp(mainMenu.alpha, 1, 0.2f);
        if (mainMenu.alpha > 0.85f) {
            mainMenu.alpha = 1;
            enterShowMenu = false;
            mainMenu.blocksRaycasts = true;
            mainMenu.interactable = true;
        }    
    }
    
    void animateMenuToHide () {
        // From 1 the alpha falls to 0.8, 0.64 and so on, and drops below 0.1 on the eleventh
        // frame. Input is cut only once the alpha snaps to 0.
        mainMenu.alpha = Mathf.Lerp(mainMenu.alpha, 0, 0.2f);
        if (mainMenu.alpha < 0.1f) {
            mainMenu.alpha = 0;
            enterHideMenu = false;
            mainMenu.blocksRaycasts = false;
            mainMenu.interactable = false;
        }           
    }
    
    public void showMenu () {
        enterShowMenu = true;
        EventsManager.instance.triggerShowMenu();
    }
    
    public void dismissMenu () {
        enterHideMenu = true;
        EventsManager.instance.triggerHideMenu();
    }
    
    public void sceneReady () {
        hideSipario();
    }
    
    public void showSipario () {
        sipario.SetBool ("Visible", true);
    }
    
    public void hideSipario () {
        sipario.SetBool ("Visible", false);
    }
    
    /// <summary>
    /// Sends OnExit to active objects tagged "Logic" so they can react before their scene is
    /// replaced.
    /// </summary>
    public void callOnExit () {
        
        Debug.Log (currentScene);
        GameObject[] _logics = GameObject.FindGameObjectsWithTag("Logic");
        foreach (GameObject _gameobject in _logics) {
            if (_gameobject.activeInHierarchy) {
                _gameobject.SendMessage("OnExit");
            }
        }
    }
    
    public void showSectionSelector() {
        sipario.SetBool("Visible", true);
        StartCoroutine(WaitForSeconds(1, "SectionsContainer"));
    }
    
    public void showSplash() {
        sipario.SetBool("Visible", true);
        StartCoroutine(WaitForSeconds(1, "Splash"));
    }

    /// <summary>
    /// Unlike the other show methods, this one does not raise the curtain.
    /// </summary>
    public void showPreIntro() {
        StartCoroutine(WaitForSeconds(1, "PreIntro"));
    }

    public void showIntro() {
        sipario.SetBool("Visible", true);
        StartCoroutine(WaitForSeconds(1, "Intro"));
    }

    public void showSettings () {
        sipario.SetBool("Visible", true);
        StartCoroutine(WaitForSeconds(1, "Settings"));
    }

    public void showCredits () {
        sipario.SetBool("Visible", true);
        StartCoroutine(WaitForSeconds(1, "Credits"));
    }
    
    public void showFinal () {
        sipario.SetBool("Visible", true);
        StartCoroutine(WaitForSeconds(1, "Final"));
    }
    
    /// <summary>
    /// The scene loads right away. The delayed load then sees the same name in showScene and does
    /// nothing.
    /// </summary>
    public void showSection(string sectionName) {
        LevelsManager.instance.currentSection = sectionName;
        StartCoroutine(WaitForSeconds(1, sectionName));
        showScene(sectionName);
    }

    public void showLevel(string sectionName, string levelName) {
        // isShowingScene stays true until animateCameraEnterController runs, so a second request
        // made during a transition is dropped.
        if (!isShowingScene) {
            callOnExit();
            LevelsManager.instance.currentSection = sectionName;
            LevelsManager.instance.currentLevel = levelName;
            animateCameraExitController();
            StartCoroutine(WaitForSeconds(1, sectionName + "_" + levelName));
        }
    }

    public void setCurrentAsActive() {
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(instance.currentScene));
    }

    public void setSceneAsActive(string sceneName) {
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
    }

    /// <summary>
    /// Asking for the scene already shown does nothing. A previous scene is unloaded only when a
    /// name is held.
    /// </summary>
    private void showScene(string sceneName) {

        if (currentScene != sceneName) {
            if (currentScene != null) {
                SceneManager.UnloadScene (currentScene);
            }
            currentScene = sceneName;
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }
    }

    private void animateCameraExitController () {
        Animator _animator = UnityEngine.Camera.main.GetComponent<Animator>();
        _animator.ResetTrigger("EnterScene");
        _animator.SetTrigger("ExitScene");
        isShowingScene = true;
    }

    
    public void animateCameraEnterController() {
        Animator _animator = UnityEngine.Camera.main.GetComponent<Animator>();
        _animator.ResetTrigger("ExitScene");
        _animator.SetTrigger("EnterScene");
        
        isShowingScene = false;
    }

    /// <summary>
    /// The one-second wait gives the curtain or camera exit animation time to play before the scene
    /// swap.
    /// </summary>
    IEnumerator WaitForSeconds(float seconds, string levelName)
    {
        yield return new WaitForSeconds(seconds);
        showScene (levelName);
    }

    private void animateCameraExitScene(string levelName) {
        // Over one second, the step callback moves the camera toward x -20 with easing. The
        // completion callback swaps the scene and starts the move back.
        AnimationHelper.Animate(Time.time, 1f,
                        t => {
            Vector3 outside = new Vector3(-20, 0, -10);
            UnityEngine.Camera.main.transform.position = Vector3.Lerp(UnityEngine.Camera.main.transform.position, outside, EasingFunctions.easeOut(t));
        }, () => {
            showScene(levelName);
            animateCameraEnterScene();
            
        });
    }

    private void animateCameraEnterScene() {
        // The step callback moves the camera back toward the origin on x and y, keeping z at -10.
        AnimationHelper.Animate(Time.time, 1f,
                        t => {
            Vector3 outside = new Vector3(0, 0, -10);
            UnityEngine.Camera.main.transform.position = Vector3.Lerp(UnityEngine.Camera.main.transform.position, outside, EasingFunctions.easeIn(t));
        },() => {
            print("enterLevel");
        });
    }
}
