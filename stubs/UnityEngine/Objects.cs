// Stand-in for the Unity engine (a host program that is not rebuilt here): the scene's objects,
// components and transforms, doing the plain work the scripts rely on. No physics is simulated
// and nothing is rendered. Engine.cs holds the frame loop a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { var c = this as Component; return c != null && c.gameObject != null ? c.gameObject.name : objectName; }
            set { var c = this as Component; if (c != null && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        /// <summary>
        /// This stub returns only the name, while Unity's Object.ToString adds the type in
        /// parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }

        public static void DestroyImmediate(Object o) { if (o) Engine.DestroyNow(o); }

        /// <summary>
        /// This stub casts the target to GameObject, so passing a component throws
        /// InvalidCastException. Unity instead keeps the component's whole object hierarchy.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.scene.ToList())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Transform t = source.transform;
            return Instantiate(original, t.position, t.rotation);
        }

        /// <summary>Copies the object with its children and components into the scene; references
        /// between the copied parts point at the copies.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            foreach (Object o in map.Values.ToList())
            {
                if (!(o is Component)) continue;
                foreach (FieldInfo f in AllFields(o.GetType()))
                {
                    Object v = f.GetValue(o) as Object;
                    if (v != null && map.ContainsKey(v)) f.SetValue(o, map[v]);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.name = source.name + "(Clone)";
            Engine.Register(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            map[source] = go;
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelf = source.activeSelf;
            Transform t = go.transform, s = source.transform;
            map[s] = t;
            t.parentTransform = parent;
            if (parent != null) parent.children.Add(t);
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone shares every reference field with the original, so a list or
                // array field is one object for both copies, and unserialized fields are copied
                // too. Unity's Instantiate gives the copy its own serialized collections and
                // leaves unserialized fields as a new instance has them.
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = go;
                if (clone is MonoBehaviour) ((MonoBehaviour)clone).ResetLife();
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in s.children) Copy(child.gameObject, t, map);
            return go;
        }

        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (; type != null && type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool registered;
        public string tag = "Untagged";
        public int layer;
        /// <summary>Kept when a level loads (Object.DontDestroyOnLoad).</summary>
        internal bool kept;
        public bool activeSelf { get; internal set; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            activeSelf = true;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (register) Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && registered && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activation(this, !was);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour) Engine.Wake((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        /// <summary>Calls the named method on every script of this object, as the engine does for
        /// the trigger and collision messages a host delivers.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                GameObject top = Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.transform.parent == null && g.name == parts[0]);
                Transform found = top == null ? null : top.transform.Find(parts[1]);
                return found == null || !found.gameObject.activeInHierarchy ? null : found.gameObject;
            }
            return Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Camera camera { get { return gameObject.camera; } }

        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                var b = this as MonoBehaviour;
                if (b != null && b.awoken && gameObject.activeInHierarchy) Engine.Call(b, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string method;
        internal Stack<IEnumerator> steps = new Stack<IEnumerator>();
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void ResetLife() { awoken = false; started = false; }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.Start(this, (IEnumerator)Engine.Call(this, methodName, null, false), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.method == methodName)) c.done = true;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p; rotation = r;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>
        /// The stub applies the combined per-axis scale before the rotation. With non-uniform scale
        /// above a rotated child, the result differs from Unity's matrix chain, which can shear;
        /// with uniform scale the two agree.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 point) { LookAt(point, Vector3.up); }
        public void LookAt(Vector3 point, Vector3 worldUp) { if (point != position) rotation = Quaternion.LookRotation(point - position, worldUp); }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform) if (t == other) return true;
            return false;
        }

        /// <summary>A child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }
    }
}
