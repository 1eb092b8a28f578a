// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, coroutines): objects, their hierarchy and the messages they get, with
// the engine's rules that the game rests on. Not the engine; only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        /// <summary>A destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object =>
            (T)Engine.Clone(original, t => t.SetParent(parent, instantiateInWorldSpace));

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.destroyQueue.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Moves the whole hierarchy of the object's root into the kept scene, even when target
            // sits on a child, unlike Unity, which only keeps root objects or components on them
            // and warns otherwise.
            go.transform.Root().gameObject.SetScene(Engine.KeptScene);
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal int scene;
        internal bool active = true;
        public Transform transform;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            scene = Engine.activeScene;
            Attach(transform = new Transform());
            Engine.objects.Add(this);
        }

        internal void SetScene(int scene)
        {
            this.scene = scene;
            foreach (Transform child in transform) child.gameObject.SetScene(scene);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>Objects in a scene get messages; prefabs and destroyed objects get none.</summary>
        internal bool live => !destroyed && scene != Engine.PrefabScene && !Engine.building;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, value);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is Transform t) {
                t.CopyFrom(transform);
                components.Remove(transform);
                transform = t;
            }
            Attach(c);
            if (live && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : class
        {
            // Inactive objects on the way up are searched too, unlike Unity's
            // GetComponentInParent, which skips inactive GameObjects by default.
            for (Transform t = transform; t != null; t = t.parent) {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!gameObject.activeInHierarchy) return null;
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform child in transform) {
                c = child.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>A copy of this component for a copy of its object; Instantiate re-points the fields.</summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake, started;

        public bool enabled {
            get => isEnabled;
            set {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awake && gameObject.live && gameObject.activeInHierarchy) {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal override Component Copy()
        {
            var b = (Behaviour)base.Copy();
            b.awake = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override Component Copy()
        {
            var b = (MonoBehaviour)base.Copy();
            b.coroutines = new List<Coroutine>();
            return b;
        }

        /// <summary>
        /// Nothing is returned here, unlike Unity's StartCoroutine, which returns the Coroutine it
        /// started.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

        void StartCoroutine(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { routine = routine, name = methodName };
            coroutines.Add(c);
            c.Step(this);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.name == methodName).ToList()) c.Stop(this);
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines.ToList()) c.Stop(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: resumed after Update once its wait is over.</summary>
    public class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal float wakeTime;
        bool stopped;

        internal void Stop(MonoBehaviour owner)
        {
            stopped = true;
            owner.coroutines.Remove(this);
        }

        internal void Step(MonoBehaviour owner)
        {
            if (!Engine.Run(owner, () => routine.MoveNext()) || stopped) {
                Stop(owner);
                return;
            }
            // Only WaitForSeconds delays the next step; any other yielded value, including a
            // nested IEnumerator, sets wakeTime to now, unlike Unity, which waits for a yielded
            // coroutine to finish.
            wakeTime = routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform t)
        {
            (parentTransform, children, localPosition, localRotation, localScale) =
                (t.parentTransform, t.children, t.localPosition, t.localRotation, t.localScale);
            if (parentTransform is not null) parentTransform.children[parentTransform.children.IndexOf(t)] = this;
            children.ForEach(c => c.parentTransform = this);
        }

        internal override Component Copy()
        {
            var t = (Transform)base.Copy();
            t.parentTransform = null;
            t.children = new List<Transform>();
            return t;
        }

        internal Transform Root() => parentTransform is null ? this : parentTransform.Root();
        /// <summary>
        /// Parent scales are multiplied axis by axis with rotations ignored, so under a rotated
        /// parent with unequal scale this and position differ from Unity's matrix-based results.
        /// </summary>
        internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position {
            get => parentTransform is null ? localPosition
                : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set {
                if (parentTransform is null) { localPosition = value; return; }
                Vector3 p = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            if (parent is not null) {
                parent.children.Add(this);
                gameObject.SetScene(parent.gameObject.scene);
            }
            // Only position and rotation are kept; localScale is left as it was, unlike Unity,
            // which also adjusts it so the world scale stays the same.
            if (worldPositionStays) {
                position = p;
                rotation = r;
            }
        }
    }

    public class RectTransform : Transform
    {
    }
}
