// Stand-in for the Unity engine (UnityEngine): objects, their hierarchy and components, and
// MonoBehaviour as the engine runs it. Not Unity; only what the game and its start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed, yNull = ReferenceEquals(y, null) || y.destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Casts to GameObject, so a component argument throws here, whereas Unity clones the
        /// component's object and returns the copied component; the rotation argument is ignored.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Clone((GameObject)(Object)original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            Engine.AwakeAll();
            return (T)(Object)clone;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var clone = new GameObject(original.name);
            clone.activeSelf = original.activeSelf;
            clone.transform.SetParent(parent);
            foreach (Component c in original.components.Skip(1))
            {
                var copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, clone.transform);
            }
            return clone;
        }

        public static void Destroy(Object obj, float t)
        {
            // Casts to GameObject only when the delay ends, so a component throws at that moment
            // rather than being removed alone from its object as in Unity.
            Engine.Schedule(t, null, () => ((GameObject)obj).Remove());
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.AwakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.AwakeAll();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>The first object in the scene with that name that is active in the hierarchy.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal void Remove()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.SetParent(null);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        /// <summary>
        /// A shallow copy: references into the original hierarchy still point there, unlike Unity's
        /// Instantiate, which redirects them to the clones.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        /// <summary>
        /// Stored apart from localPosition and never recomputed, unlike Unity, where position,
        /// localPosition and the parent stay consistent.
        /// </summary>
        public Vector3 position;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public int childCount => children.Count;

        public Transform root => parent == null ? this : parent.root;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            Engine.AwakeAll();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        /// <summary>Calls the named method of this behaviour after time seconds of the engine's clock.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(time, this, () => Engine.Call(this, methodName));
        }

        /// <summary>Runs the named IEnumerator method as a coroutine: WaitForSeconds waits on the
        /// engine's clock, anything else waits for the next frame.</summary>
        public void StartCoroutine(string methodName)
        {
            Step((IEnumerator)Engine.Call(this, methodName));
        }

        void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
                Engine.Schedule(wait, this, () => Step(routine));
            }
        }
    }
}
