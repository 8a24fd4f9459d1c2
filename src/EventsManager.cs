/*
 * Provides one shared, scene-persistent hub where code subscribes to menu, Game Center login and
 * camera animation events, and where other code fires them through the trigger methods.
 */
using UnityEngine;

public class EventsManager : MonoBehaviour {

    private static EventsManager _instance = null;

    #region [Event Menu Show/Hide]

    public event menuShown OnMenuShown;
    public delegate void menuShown();

    public event menuHide OnMenuHide;
    public delegate void menuHide();

    public event menuHide OnGameCenterLoggedIn;
    public delegate void gameCenterLoggedIn();
    #endregion [Event Menu Show/Hide]
    #region [Event Camera]

    public event cameraAnimationStart OnCameraAnimationStart;
    public delegate void cameraAnimationStart();

    public event cameraAnimationEnd OnCameraAnimationEnd;
    public delegate void cameraAnimationEnd();

    #endregion [Event Camera]

    //singleton stuff
    public static EventsManager instance {
        // Creates the hub on first access on a new GameObject kept across scene loads by
        // DontDestroyOnLoad, so subscriptions survive level changes; later calls return the same
        // component.
        get {
            if (_instance == null) {
                GameObject go = new GameObject();
                go.name = "EventsManager";
                _instance = go.AddComponent<EventsManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
        private set {

        }
    }

    public void triggerShowMenu() {
        // The null check makes a trigger with no subscribers a no-op; with several subscribers,
        // each handler runs synchronously in subscription order.
        if (OnMenuShown != null) {
            OnMenuShown();
        }
    }

    public void triggerHideMenu() {
        if (OnMenuHide != null) {
            OnMenuHide();
        }
    }

    public void triggerGameCenterLoggedIn() {
        if (OnGameCenterLoggedIn != null) {
            OnGameCenterLoggedIn();
        }
    }
    public void triggerCameraAnimationStart() {
        if (OnCameraAnimationStart != null) {
            OnCameraAnimationStart();
        }
    }
    public void triggerCameraAnimationEnd() {
        if (OnCameraAnimationEnd != null) {
            OnCameraAnimationEnd();
        }
    }
}
