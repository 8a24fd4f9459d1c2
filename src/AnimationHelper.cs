/*
 * Runs time-based animations as coroutines on one shared, lazily created object. Animate feeds a
 * 0–1 progress value to a callback each frame, then a final 1, and one frame later the optional
 * finish callback.
 */
using UnityEngine;
using System.Collections;


public class AnimationHelper : MonoBehaviour {
	
	private static AnimationHelper _instance = null;

	public static AnimationHelper instance {
		get {
			// The host object is created on first access and kept across scene loads, so
			// animations keep running when the scene changes.
			if(_instance == null) {
				GameObject go = new GameObject();
				go.name = "GameManager";
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<AnimationHelper>();
			}

			return _instance;
		}
        private set {}
	}
    
	public static Coroutine Animate (float startTime, float duration, System.Action<float> onUpdate, System.Action onFinish = null) {
		return instance.StartCoroutine(AnimateCoroutine(startTime, duration, onUpdate, onFinish));
	}

    static IEnumerator AnimateCoroutine(float startTime, float duration, System.Action<float> onUpdate, System.Action onFinish) {
		float endTime = startTime + duration;
		while (Time.time < endTime) {
			// Example: with startTime 2, duration 4 and Time.time 3, progress is (3 - 2) / 4 =
			// 0.25.
			onUpdate.Invoke(Mathf.Clamp01((Time.time - startTime) / duration));
			yield return null;
		}
		// The loop may end before progress reaches exactly 1, so the callback always gets a final
		// 1.
		onUpdate.Invoke(1f);
		yield return null;
		if (onFinish != null) {
			onFinish.Invoke();
		}
		yield return null;
	}

    static void Cancel (ref Coroutine coroutine) {
		if (coroutine != null) {
			instance.StopCoroutine(coroutine);
			coroutine = null;
		}
	}
}
