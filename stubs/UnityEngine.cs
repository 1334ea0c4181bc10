// Stand-in for the Unity engine (UnityEngine): the objects, components, coroutines and time that these
// scripts use, and Host, the host's part: it runs frames, loads scenes through the builders it is
// given and passes on clicks. It draws and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull == bNull : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.keep = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        private class Routine
        {
            public IEnumerator body;
            public int frame;
            public float until;
        }

        private List<Routine> routines = new List<Routine>();
        private bool awoken;
        internal bool started;

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine();
            r.body = routine;
            routines.Add(r);
            Resume(r);
        }

        public void StopCoroutine(string methodName)
        {
            // Stops only coroutines started by name; StartCoroutine here takes an IEnumerator, so none are.
        }

        private void Resume(Routine r)
        {
            if (r.body.MoveNext() == false)
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = Time.frameCount;
            // Only WaitForSeconds delays past the next frame; WaitForEndOfFrame also resumes a
            // frame later here, while Unity resumes it at the end of the same frame.
            r.until = wait == null ? 0 : Time.time + wait.seconds;
        }

        internal void RunCoroutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && Time.frameCount > r.frame && Time.time >= r.until)
                {
                    Resume(r);
                }
            }
        }

        // Awake on the first activation, then OnEnable; or OnDisable, which stops the coroutines.
        internal void Enable(bool on)
        {
            if (on && awoken == false)
            {
                awoken = true;
                Send("Awake");
            }
            Send(on ? "OnEnable" : "OnDisable");
            if (on == false)
            {
                routines.Clear();
            }
        }

        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                // DoNotWrapExceptions lets an exception from the message escape the frame, while
                // Unity logs it and carries on.
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform = new Transform();
        public bool activeSelf = true;
        internal bool keep;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Host.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && destroyed == false && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // Only root objects are searched, and the name must match whole; Unity finds an active
            // object by name anywhere in the hierarchy.
            return Host.roots.Find(go => go.name == name && go.activeSelf);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            MonoBehaviour behaviour = c as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                behaviour.Enable(true);
            }
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = true;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            if (activeInHierarchy)
            {
                Collect(behaviours);
            }
            activeSelf = value;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Enable(value);
            }
        }

        // The behaviours of this object and its active children.
        internal void Collect(List<MonoBehaviour> list)
        {
            if (activeSelf == false)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is MonoBehaviour)
                {
                    list.Add((MonoBehaviour)c);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(list);
            }
        }

        internal void Destroy()
        {
            if (activeInHierarchy)
            {
                SetActive(false);
            }
            destroyed = true;
            transform.destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Destroy();
            }
            Host.roots.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The old parent keeps this transform in its children and a null parent throws, unlike
        /// Unity, which moves the object and accepts null to make it a root.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Host.roots.Remove(gameObject);
            newParent.children.Add(this);
            parent = newParent;
        }

        // Walks the children by name, inactive ones too.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found.children.Find(child => child.gameObject.name == name);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool allowSceneActivation;
    }

    public static class Application
    {
        // The folder named by SOLBETRO_DATA, else the working folder.
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Environment.GetEnvironmentVariable("SOLBETRO_DATA") ?? ".").FullName; }
        }
    }

    public class AudioClip : Object
    {
    }

    // Makes no sound; tells what it plays.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, unlike Unity, where it turns false when an unlooped
            // clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class Resources
    {
        // Assets are blank placeholders that bear their path's name.
        public static T Load<T>(string path) where T : Object, new()
        {
            // Never null, unlike Unity, which returns null for a path with no asset.
            T asset = new T();
            asset.name = path;
            return asset;
        }
    }

    /// <summary>
    /// The host's part of the engine: runs frames, loads scenes through Scenes, passes on clicks.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 1f / 60;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; }
        internal static List<GameObject> roots = new List<GameObject>();
        internal static AsyncOperation loading;

        // Starts afresh in that scene: every object goes, those kept across loads too.
        public static void Open(string scene)
        {
            loading = null;
            Load(scene, true);
        }

        private static void Load(string scene, bool all)
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (all || root.keep == false)
                {
                    root.Destroy();
                }
            }
            SceneName = scene;
            Action build;
            if (Scenes.TryGetValue(scene, out build))
            {
                build();
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Time advances a fixed sixtieth of a second per frame rather than with the clock as
            // in Unity.
            Time.time = Time.frameCount * FrameTime;
            AsyncOperation op = loading;
            if (op != null && op.allowSceneActivation)
            {
                loading = null;
                Load(op.scene, false);
            }
            else if (op != null)
            {
                // Progress grows a fixed 0.05 per frame, capped at 0.9, instead of tracking real
                // loading.
                op.progress = Math.Min(0.9f, op.progress + 0.05f);
            }
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
            {
                root.Collect(behaviours);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started == false && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.RunCoroutines();
                }
            }
        }

        // A touch: the object's IPointerClickHandler components are called, if it is active.
        public static void Click(GameObject go)
        {
            // No raycast or event system is involved, unlike Unity: the object is touched
            // directly, even if something covers it.
            if (go.activeInHierarchy == false)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                IPointerClickHandler handler = c as IPointerClickHandler;
                if (handler != null)
                {
                    handler.OnPointerClick(new PointerEventData());
                }
            }
        }
    }
}
