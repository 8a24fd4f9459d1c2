// Stand-in for the Unity engine's modules (no registry serves them): UI records, events, pointer handlers
// and scenes. Scenes are not written: a scene is a name, and the host fills it when it is loaded.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.EventSystems
{
    // The EventSystem is not rebuilt: the host calls the handlers.
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => SceneManager.loaded.Contains(name);
    }

    // "Main" is the scene the host starts with. Objects made while sceneLoaded is raised belong to the scene
    // being loaded, others to the active scene; UnloadScene destroys a scene's objects.
    public static class SceneManager
    {
        internal static List<string> loaded = new List<string> { "Main" };
        internal static string active = "Main", loading;

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            loaded.Add(sceneName);
            loading = sceneName;
            sceneLoaded?.Invoke(GetSceneByName(sceneName), mode);
            loading = null;
        }

        public static bool UnloadScene(string sceneName)
        {
            if (!loaded.Remove(sceneName)) return false;
            foreach (GameObject go in GameObject.all.Where(go => go.sceneName == sceneName).ToArray()) Object.Destroy(go);
            if (active == sceneName) active = loaded[0];
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene { name = name };
        public static Scene GetActiveScene() => new Scene { name = active };

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene.name;
            return true;
        }

        internal static void reset()
        {
            loaded = new List<string> { "Main" };
            active = "Main";
            loading = null;
            sceneLoaded = null;
        }
    }
}
