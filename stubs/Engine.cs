// Stands in for the Unity engine: objects, components, the frame loop and scene loading,
// with only the members that the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Clone(original, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Clone(original, parent);
        }

        /// <summary>
        /// Only a GameObject is destroyed here, and a Component passed in is ignored. Unity's
        /// Destroy also removes a single component from its object.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is GameObject gameObject)
                Engine.destroys.Add((gameObject, Time.time + t));
        }

        /// <summary>Keeps the object, with the children it has now, when a scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // A child object is kept here too, along with its subtree. Unity applies
            // DontDestroyOnLoad only to root objects and warns otherwise.
            GameObject root = target as GameObject ?? ((Component)target).gameObject;
            Engine.Keep(root);
        }

        /// <summary>Components of the given type on objects active in the hierarchy, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// This only sets the flag. Unity also sends OnEnable or OnDisable to the object's scripts
        /// when it changes.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Inactive objects, including this one, are searched too. Unity's GetComponentInChildren
        /// without includeInactive returns only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>
        /// Scripts without a matching method are passed over silently. Unity's SendMessage logs an
        /// error by default when no component receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
                behaviour.Call(methodName, value);
        }

        /// <summary>
        /// The name is matched exactly. Unity's GameObject.Find also treats a name containing '/'
        /// as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.target == this);
        }

        /// <summary>
        /// Any yielded value other than WaitForEndOfFrame resumes the routine on the next frame.
        /// Unity waits on values such as WaitForSeconds for their full time. This returns nothing,
        /// where Unity returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        // Unity calls its messages by name, private or not.
        internal void Call(string method, params object[] args)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                args.Select(a => a.GetType()).ToArray(), null);
            info?.Invoke(this, args);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// The host's side of the engine: how each scene is built, and one frame step.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject target, float time)> destroys = new List<(GameObject, float)>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, bool endOfFrame, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, bool, int)>();
        private static string pendingScene;
        internal static int frame;

        /// <summary>Drops every object, kept ones too, and builds the first scene, as a fresh start of the game.</summary>
        public static void Start(string firstScene)
        {
            foreach (GameObject gameObject in objects.ToList())
                DestroyNow(gameObject);
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            Time.time = 0f;
            Load(firstScene);
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frame++;

            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Runs(b)))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(Runs))
                behaviour.Call("Update");

            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                body.Move(deltaTime);

            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (Runs(invoke.target))
                    invoke.target.Call(invoke.method);
            }

            foreach (var coroutine in coroutines.Where(c => !c.endOfFrame && c.frame < frame).ToList())
                Continue(coroutine);
            foreach (var coroutine in coroutines.Where(c => c.endOfFrame).ToList())
                Continue(coroutine);

            foreach (var destroy in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.target);
            }

            if (pendingScene != null)
            {
                foreach (GameObject gameObject in objects.Where(o => !o.kept).ToList())
                    DestroyNow(gameObject);
                Load(pendingScene);
            }
        }

        internal static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        private static void Load(string sceneName)
        {
            pendingScene = null;
            Scene = sceneName;
            Scenes[sceneName]();
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, routine.Current is WaitForEndOfFrame, frame));
        }

        private static void Continue((MonoBehaviour owner, IEnumerator routine, bool endOfFrame, int frame) coroutine)
        {
            coroutines.Remove(coroutine);
            if (Runs(coroutine.owner))
                Resume(coroutine.owner, coroutine.routine);
        }

        internal static void Keep(GameObject gameObject)
        {
            gameObject.kept = true;
            foreach (Transform child in gameObject.transform.children)
                Keep(child.gameObject);
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
                return;
            gameObject.destroyed = true;
            foreach (Transform child in gameObject.transform.children.ToList())
                DestroyNow(child.gameObject);
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
            invokes.RemoveAll(i => i.target.gameObject == gameObject);
        }

        /// <summary>
        /// Copies the object with its children and components; references inside the original
        /// point at their copies in the clone.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject root = CopyTree(original, copies);
            root.name = original.name + "(Clone)";
            root.transform.SetParent(parent, false);
            if (parent == null)
            {
                root.transform.position = original.transform.position;
                root.transform.rotation = original.transform.rotation;
            }

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (Component copy in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type type = copy.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(copy, Remap(field.GetValue(copy), copies));
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                    behaviours.Add(behaviour);
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Call("Awake");
            return root;
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj && copies.TryGetValue(obj, out Object copy))
                return copy;
            if (value is Object[] array)
            {
                Array mapped = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                    mapped.SetValue(Remap(array[i], copies), i);
                return mapped;
            }
            // Listeners added at run time stay with the original.
            if (value is Events.UnityEvent)
                return new Events.UnityEvent();
            return value;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.CopyFrom(original.transform);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, copies).transform.SetParent(copy.transform, false);
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
