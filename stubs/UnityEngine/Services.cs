// Stand-in for the Unity engine's services and plain components: application, time, input, log,
// resources, colliders, bodies, joints, renderers and cameras. Colliders and bodies only hold
// their settings: no physics is simulated, and rays only meet box colliders' bounds. Renderers and
// cameras draw nothing; cameras map between the screen and the world.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Asks for the level; the scene is cleared and the level recorded at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.levelToLoad = index; Engine.LevelRequested = Engine.LevelName(index) ?? index.ToString(); }
        public static void LoadLevel(string name)
        {
            if (!Engine.levelNames.Contains(name)) Engine.levelNames.Add(name);
            LoadLevel(Engine.FirstNamedLevel + Engine.levelNames.IndexOf(name));
        }
        public static void OpenURL(string url) { Engine.OpenedURL = url; }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        internal static float levelStart;
        public static float timeSinceLevelLoad { get { return time - levelStart; } }
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Space = 32,
        Alpha1 = 49,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
    }

    /// <summary>Answers from the keys, buttons and mouse movement the host gives (Engine.Press,
    /// Hold, Release, MoveMouse), with the engine's default axes.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Held(KeyCode.RightArrow, KeyCode.D) - Held(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Held(KeyCode.UpArrow, KeyCode.W) - Held(KeyCode.DownArrow, KeyCode.S);
                // The default mouse axes count 0.1 for each pixel moved.
                case "Mouse X": return Engine.mouseMove.x * 0.1f;
                case "Mouse Y": return Engine.mouseMove.y * 0.1f;
                case "Mouse ScrollWheel": return Engine.mouseScroll;
                default: return 0;
            }
        }

        static int Held(KeyCode key, KeyCode other) { return Engine.held.Contains(key) || Engine.held.Contains(other) ? 1 : 0; }

        public static bool GetMouseButton(int button) { return Engine.held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
        public static bool GetKeyDown(string name)
        {
            return Engine.keys.Any(k => string.Equals(k.ToString(), name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception, Object context = null) { Console.Error.WriteLine(exception); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads text assets from the Resources folder beside the program; images and prefabs
    /// are blank placeholders, since the engine's assets are not here.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(TextAsset))
            {
                string found = new[] { file, file + ".xml", file + ".txt" }.FirstOrDefault(File.Exists);
                return found == null ? null : (T)(Object)new TextAsset { name = name, text = File.ReadAllText(found) };
            }
            if (typeof(Texture).IsAssignableFrom(typeof(T))) return (T)(Object)new Texture2D(1, 1) { name = name };
            if (typeof(T) == typeof(GameObject)) return (T)(Object)new GameObject(name, false);
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        Mesh shared = new Mesh();
        public Mesh mesh { get { return shared; } set { shared = value; } }
        public Mesh sharedMesh { get { return shared; } set { shared = value; } }
    }

    /// <summary>Renders nothing; its bounds are the object's position and scale.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public float emissionRate, startSize;
        public bool enableEmission = true;
        public Color startColor;
    }

    /// <summary>A perspective camera's view geometry, from its pose and field of view; it draws nothing.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        /// <summary>Half the view's size at distance 1, across and up.</summary>
        Vector2 HalfView()
        {
            float up = (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector2(up * Screen.width / Screen.height, up);
        }

        /// <summary>The ray from the camera through a screen point (pixels, y up from the bottom).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 half = HalfView();
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * half.x, (position.y / Screen.height * 2 - 1) * half.y, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>The screen point (pixels, y up) of a world point; z is its distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector2 half = HalfView();
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / local.z / half.x + 1) / 2 * Screen.width, (local.y / local.z / half.y + 1) / 2 * Screen.height, local.z);
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>Rays against the box colliders' bounds in the scene; nothing is simulated.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Bounds bounds = box.bounds;
                // The ray's entry into the box: the latest entry and earliest exit over the three axes.
                float enter = 0, exit = nearest;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float from = ray.origin[axis], step = ray.direction[axis];
                    float lo = bounds.min[axis], hi = bounds.max[axis];
                    if (Math.Abs(step) < 1e-9f)
                    {
                        if (from < lo || from > hi) enter = float.PositiveInfinity;
                        continue;
                    }
                    float a = (lo - from) / step, b = (hi - from) / step;
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter > exit) continue;
                nearest = enter;
                hit.point = ray.origin + ray.direction * enter;
            }
            return nearest < maxDistance;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }

    /// <summary>What an OnCollisionEnter/Exit message carries; the host makes it for the collider that touched.</summary>
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
    }

    public enum ForceMode { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    /// <summary>Holds its velocity and settings; nothing moves it, as no physics is simulated.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool freezeRotation, isKinematic;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force * Time.fixedDeltaTime / mass;
        }
    }

    public struct JointLimits { public float min, max; }

    public class HingeJoint : Component { public JointLimits limits; }
}
