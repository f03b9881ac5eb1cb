// Stand-in for the Unity engine, not Unity itself: objects, components and the scene they live in.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FindObjectsSortMode
    {
        None
    }

    /// <summary>
    /// == is not overridden as in Unity, so a reference to a destroyed object never equals null;
    /// only scene lookups stop finding it.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // The copy's components keep the original's field values.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => c is not Transform))
            {
                // A shallow copy: arrays and lists in the clone's fields are shared with the
                // original, while Unity's Instantiate gives the copy its own.
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b)
                {
                    b.awoken = false;
                    b.started = false;
                }
                copy.components.Add(clone);
            }
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        public static T FindAnyObjectByType<T>() where T : Object
        {
            return FindObjectsByType<T>(FindObjectsSortMode.None).FirstOrDefault();
        }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object
        {
            return Host.Active().SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Host.scene.Add(this);
            }
        }

        /// <summary>
        /// Only flips the flag; unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Host.time + time));
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    // Position, scale and a rotation about z; no parent.
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 up => rotation * new Vector3(0, 1);

        public Vector3 right
        {
            get => rotation * new Vector3(1, 0);
            set => rotation = new Quaternion(System.MathF.Atan2(value.y, value.x));
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
