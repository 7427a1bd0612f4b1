// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): not Unity's code, only the part of the engine that the game's scripts
// use. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661 // == keeps Unity's null rule; Equals stays by reference

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Object
    {
        internal static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool alive { get { return !destroyed; } }

        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object exists)
        {
            return !(exists is null) && exists.alive;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned in this stub, because any other Object fails the
            // cast; Unity also accepts a component, clones its object and returns the copied
            // component.
            return Engine.Instantiate((GameObject)original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.Active().SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy && !isPrefab && !Engine.loading) Engine.Awaken(this, true);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { owner = this };
            components.Add(component);
            if (!Engine.loading && !isPrefab && activeInHierarchy) Engine.Awaken(this, false);
            return component;
        }

        // Calls the method on every script of an active object, private ones and base classes included.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(behaviour, methodName, value);
        }

        /// <summary>
        /// The name is compared whole in this stub, unlike Unity, where a name with slashes is read
        /// as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Active().FirstOrDefault(go => go.name == name); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Active().FirstOrDefault(go => go.tag == tag); }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        internal static IEnumerable<GameObject> Active() { return Engine.scene.Where(go => go.alive && go.activeInHierarchy); }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        internal override bool alive { get { return !destroyed && owner.alive; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        // Self and active descendants.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(owner, found);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        static void Collect<T>(GameObject go, List<T> found)
        {
            found.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children)
                if (child.owner.activeSelf) Collect(child.owner, found);
        }

        // A copy for Instantiate: fields copied, lists, arrays and dictionaries copied, not shared.
        internal Component Clone(GameObject to)
        {
            var copy = (Component)MemberwiseClone();
            copy.owner = to;
            copy.id = ++lastId;
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(copy);
                    if (value is Array array) field.SetValue(copy, array.Clone());
                    else if (value is ICollection && field.FieldType.IsGenericType) field.SetValue(copy, Activator.CreateInstance(field.FieldType, value));
                }
            if (copy is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
            return copy;
        }
    }

    // Positions are world positions: a parent does not carry its children.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (!(parentTransform is null)) parentTransform.children.Remove(this);
                parentTransform = value;
                if (!(value is null)) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }

        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Engine.Cancel(this, null); }

        public void CancelInvoke(string methodName) { Engine.Cancel(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
