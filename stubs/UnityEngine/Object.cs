// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, MonoBehaviour and
// Transform, with the messages that the engine sends to scripts by name. Only what src/ calls.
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

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator == (Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals (a, b);
        }

        public static bool operator != (Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool (Object o)
        {
            return o != null;
        }

        public static Object FindObjectOfType (Type type)
        {
            return GameObject.all.Where (go => go.activeInHierarchy).SelectMany (go => go.components).FirstOrDefault (type.IsInstanceOfType);
        }

        /// <summary>
        /// Here destruction takes effect at once, so the object compares equal to null as soon as
        /// this returns. Unity delays it until after the current Update loop. A destroyed script
        /// gets OnDisable only, without the OnDestroy that Unity sends.
        /// </summary>
        public static void Destroy (Object obj)
        {
            if (obj.destroyed) {
                return;
            }
            if (obj is GameObject go) {
                foreach (Component c in go.components.ToArray ()) {
                    Destroy (c);
                }
                GameObject.all.Remove (go);
            } else {
                Component c = (Component)obj;
                if (c.gameObject.activeInHierarchy) {
                    c.Send ("OnDisable");
                }
                c.gameObject.components.Remove (c);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Only the object given is marked, so PlayerLoop.Load still destroys its children unless
        /// each one is marked too. Unity keeps the whole hierarchy of a root object.
        /// </summary>
        public static void DontDestroyOnLoad (Object obj)
        {
            (obj as GameObject ?? ((Component)obj).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject> ();
        internal List<Component> components = new List<Component> ();
        internal bool kept;
        private bool activeSelf = true;

        public string tag = "Untagged";
        public Transform transform;

        public GameObject (string name)
        {
            this.name = name;
            all.Add (this);
            transform = AddComponent<Transform> ();
        }

        public bool activeInHierarchy {
            get { return !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active {
            get { return activeInHierarchy; }
            set { SetActive (value); }
        }

        public void SetActive (bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) {
                ActiveChanged (!was);
            }
        }

        private void ActiveChanged (bool on)
        {
            foreach (Component c in components.ToArray ()) {
                // Scripts have no enabled flag in this stub, so every script on the object gets
                // the message. Unity sends it only to enabled behaviours.
                c.Send (on ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in transform.children.ToArray ()) {
                if (child.gameObject.activeSelf) {
                    child.gameObject.ActiveChanged (on);
                }
            }
        }

        public Renderer renderer { get { return GetComponent<Renderer> (); } }

        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter> (); } }

        public T GetComponent<T> () where T : Component
        {
            return components.OfType<T> ().FirstOrDefault ();
        }

        public T[] GetComponents<T> () where T : Component
        {
            return components.OfType<T> ().ToArray ();
        }

        public T AddComponent<T> () where T : Component, new()
        {
            T c = new T { name = name, gameObject = this };
            components.Add (c);
            // Awake is sent here even when the object is inactive, and OnEnable only when it is
            // active. Unity holds Awake back until an inactive object is first activated.
            PlayerLoop.Added (c);
            return c;
        }

        public void SendMessage (string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray ()) {
                received |= value == null ? c.Send (methodName) : c.Send (methodName, value);
            }
            if (!received) {
                Debug.Log ("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody> (); } }

        public Renderer renderer { get { return gameObject.renderer; } }

        public AudioSource audio { get { return gameObject.GetComponent<AudioSource> (); } }

        // Calls a script's method by name, private ones too, as the engine's messages do; a method
        // that returns IEnumerator runs as a coroutine. An exception is printed and the loop goes on.
        internal bool Send (string methodName, params object[] args)
        {
            if (!(this is MonoBehaviour) || destroyed) {
                return false;
            }
            string key = GetType ().FullName + "." + methodName + "/" + args.Length;
            if (!methods.TryGetValue (key, out MethodInfo method)) {
                for (Type t = GetType (); t != null && method == null; t = t.BaseType) {
                    method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == args.Length);
                }
                methods [key] = method;
            }
            if (method == null) {
                return false;
            }
            try {
                if (method.Invoke (this, args) is IEnumerator routine) {
                    ((MonoBehaviour)this).StartCoroutine (routine);
                }
            } catch (TargetInvocationException e) {
                Console.Error.WriteLine (e.InnerException);
            }
            return true;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke (string methodName, float time)
        {
            PlayerLoop.Schedule (this, null, methodName, time);
        }

        public void CancelInvoke ()
        {
            PlayerLoop.pending.RemoveAll (p => p.owner == this && p.invoke != null);
        }

        public void StartCoroutine (IEnumerator routine)
        {
            PlayerLoop.Step (this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Vector3 worldPosition;
        private Quaternion worldRotation = Quaternion.identity;
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform> ();

        /// <summary>
        /// The scale is only stored. Unlike Unity's, it neither scales the children nor moves them.
        /// </summary>
        public Vector3 localScale = Vector3.one;

        // Children are kept in world space and follow their parent's moves and turns.
        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove (this);
                parentTransform = value;
                value?.children.Add (this);
            }
        }

        public Vector3 position {
            get { return worldPosition; }
            set {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) {
                    child.position += delta;
                }
            }
        }

        public Quaternion rotation {
            get { return worldRotation; }
            set {
                Quaternion turn = value * Quaternion.Inverse (worldRotation);
                worldRotation = value;
                foreach (Transform child in children) {
                    child.position = worldPosition + turn * (child.position - worldPosition);
                    child.rotation = turn * child.rotation;
                }
            }
        }

        public Quaternion localRotation {
            get { return parent is null ? rotation : Quaternion.Inverse (parent.rotation) * rotation; }
            set { rotation = parent is null ? value : parent.rotation * value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
        }

        // Enumerates the children, as Unity's Transform does.
        public IEnumerator GetEnumerator ()
        {
            return children.ToArray ().GetEnumerator ();
        }

        public void Rotate (float x, float y, float z)
        {
            rotation = rotation * Quaternion.Euler (x, y, z);
        }

        public void Rotate (Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis (angle, axis);
        }
    }
}
