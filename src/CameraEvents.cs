/*
 * Forwards the camera animation start and end calls to the shared EventsManager instance.
 */
using UnityEngine;

public class CameraEvents : MonoBehaviour {
    void cameraAnimationStart() {
        EventsManager.instance.triggerCameraAnimationStart ();
    }

    void cameraAnimationEnd() {
        EventsManager.instance.triggerCameraAnimationEnd ();
    }
}
