// A plain stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0)
        {
            // For a component this destroys its whole GameObject; Unity's Destroy on a component
            // removes only that component.
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            Engine.Destroy(go, t);
        }

        // Clones the object with its components and children; the clone's behaviours wake at once.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            int first = Engine.objects.Count;
            GameObject clone = ((GameObject)original).Clone(null);
            // The rotation argument is ignored, since Transform here holds none; Unity sets the
            // clone's rotation from it.
            clone.transform.position = position;
            Engine.Awake(first);
            return clone;
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Collider collider { get { return gameObject.collider; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        // False for a prefab: it stays out of play, and only its clones run.
        public bool active = true;
        internal bool destroyed;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the method on every behaviour of the object, with the value where it takes one
        // parameter; one that returns IEnumerator runs as a coroutine.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null && Engine.Call(behaviour, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// A tag no object carries gives an empty array, and FindGameObjectWithTag then null; Unity
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.active && !o.destroyed && o.tag == tag).ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            // The clone keeps the original's name and is always active; Unity adds "(Clone)" to
            // the name and keeps the original's active state, so there a clone of an inactive
            // prefab stays inactive.
            GameObject clone = new GameObject(name) { tag = tag, layer = layer };
            clone.transform.position = transform.position;
            clone.transform.parent = parent;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component copy = (Component)c.ShallowCopy();
                copy.gameObject = clone;
                if (copy is Collider) ((Collider)copy).touching = new HashSet<Collider>();
                if (copy is MonoBehaviour) ((MonoBehaviour)copy).started = false;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    // Position only: children move with their parent; there is no rotation or scale.
    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 localPosition;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Returns the direction unchanged; Unity rotates it by the transform's rotation, which
        /// this stub does not keep.
        /// </summary>
        public Vector3 TransformDirection(Vector3 direction) { return direction; }
        public void Translate(Vector3 translation) { position = position + translation; }
        public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }
    }
}
