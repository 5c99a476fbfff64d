// Stand-in for the Unity engine: time, input, 2D physics, animation, audio, rendering and the
// attributes, with the members src/ calls. Input and art are set by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Input
    {
        /// <summary>Axes and buttons as the host holds them; a button is down where its value is not 0.</summary>
        public static readonly Dictionary<string, float> held = new Dictionary<string, float>();
        internal static Dictionary<string, float> last = new Dictionary<string, float>();
        public static Vector2 mouseScrollDelta;

        public static bool anyKey => held.Values.Any(v => v != 0);
        public static float GetAxis(string axisName) => held.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !(last.TryGetValue(buttonName, out float was) && was != 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>Every collider touches as a circle of the radius its scene sets.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform;
        public Vector2 point;
    }

    public class Physics2D
    {
        /// <summary>Colliders that a circle swept from origin along direction for distance touches; with no direction, those it overlaps.</summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance)
        {
            Vector3 start = origin, path = ((Vector3)direction).normalized * distance;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Host.Colliders())
            {
                Vector3 centre = (Vector2)collider.transform.position;
                float along = path.magnitude > 0 ? Math.Clamp(Vector3.Dot(centre - start, path) / Vector3.Dot(path, path), 0, 1) : 0;
                Vector3 nearest = start + path * along;
                if (Vector3.Distance(centre, nearest) > radius + collider.radius) continue;
                Vector3 point = centre + (nearest - centre).normalized * collider.radius;
                hits.Add(new RaycastHit2D { collider = collider, transform = collider.transform, point = point });
            }
            return hits.ToArray();
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double playedAt = double.NegativeInfinity;

        public bool isPlaying => clip != null && Host.now - playedAt < clip.length;
        public void Play() => playedAt = Host.now;
        public void Stop() => playedAt = double.NegativeInfinity;
    }

    public class ParticleSystem : Component
    {
        public MainModule main;
        public struct MainModule { public float duration; }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        /// <summary>The animation event of each trigger's clip, as the scene names it.</summary>
        public readonly Dictionary<string, string> events = new Dictionary<string, string>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        /// <summary>Plays the trigger's clip, whose event calls its method on the object's scripts.</summary>
        public void SetTrigger(string name)
        {
            if (events.TryGetValue(name, out string method)) Host.SendMessage(gameObject, method);
            else parameters[name] = true;
        }
    }

    public class ExecuteInEditModeAttribute : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
