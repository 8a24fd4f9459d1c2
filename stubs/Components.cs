// Stand-in for the Unity engine (no registry serves it): the built-in components as plain records.
// Nothing is drawn, no sound is played and no physics is simulated; colliders are boxes for raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Orthographic, looking along +z from its position.
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                               c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        /// <summary>
        /// Reads and writes the stored first entry; Unity's material getter instead makes a
        /// per-renderer copy of the shared material on first use.
        /// </summary>
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingLayerID;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;
        public Color startColor = Color.white, endColor = Color.white;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Empty, as no trail points are kept here; Unity's Clear removes the trail's points.
        /// </summary>
        public void Clear() { }
    }

    public class ParticleSystem : Component
    {
        public int particleCount;
        /// <summary>
        /// Only adds, so the count never falls, unlike Unity's count, which drops as particles
        /// expire.
        /// </summary>
        public void Emit(int count) => particleCount += count;
    }

    // Keeps what it is told: the clip set or played last, and the volume of the last one-shot.
    public class AudioSource : Behaviour
    {
        public AudioClip clip, lastPlayed;
        public bool mute, loop, isPlaying;
        public float volume = 1, lastVolume;

        public void Play()
        {
            isPlaying = true;
            lastPlayed = clip;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastPlayed = clip;
            lastVolume = volumeScale;
        }
    }

    // Keeps its parameters; triggers read as bools.
    public class Animator : Behaviour
    {
        public float speed = 1;
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        /// <summary>
        /// Empty: no state changes here, where Unity's Play switches to the named state.
        /// </summary>
        public void Play(string stateName) { }
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true, interactable = true;
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
    }

    public class SpringJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float dampingRatio, distance, frequency;
    }

    // A box of size times the transform's scale, centred on the transform's position.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool holds(Vector2 point) =>
            Math.Abs(point.x - transform.position.x) < size.x * Math.Abs(transform.localScale.x) / 2 &&
            Math.Abs(point.y - transform.position.y) < size.y * Math.Abs(transform.localScale.y) / 2;
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        // How far along the ray it enters the box, or infinity.
        internal float entry(Ray ray)
        {
            // enter starts at 0, so a ray whose origin lies inside a box hits it at 0, while
            // Unity's Physics.Raycast skips colliders that contain the origin.
            float enter = 0, exit = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float half = size[axis] * Math.Abs(transform.localScale[axis]) / 2, centre = transform.position[axis];
                float origin = ray.origin[axis], direction = ray.direction[axis];
                if (direction == 0)
                {
                    if (Math.Abs(origin - centre) >= half) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (centre - half - origin) / direction, t2 = (centre + half - origin) / direction;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : float.PositiveInfinity;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    // Finds the enabled colliders whose box holds the start point.
    public static class Physics2D
    {
        /// <summary>
        /// The direction and the linecast's end are ignored; Unity's RaycastAll and LinecastAll
        /// report colliders along the whole path.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => at(origin);
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end) => at(start);

        static RaycastHit2D[] at(Vector2 point) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.holds(point)).Select(c => new RaycastHit2D { collider = c }).ToArray();
    }

    public static class Physics
    {
        // The nearest collider box that the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { collider = Object.FindObjectsOfType<Collider>().Select(c => (collider: c, entry: c.entry(ray)))
                .Where(hit => hit.entry < float.PositiveInfinity).OrderBy(hit => hit.entry).FirstOrDefault().collider };
            return hitInfo.collider != null;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class HideInInspectorAttribute : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
