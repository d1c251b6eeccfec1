// Stands in for the Unity engine: objects, components and the transform hierarchy.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : System.Attribute
    {
    }

    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the object with its components and children, at the original's world pose, and
        /// wakes the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Component
        {
            GameObject copy = Copy(original.gameObject, null);
            Host.Wake(Transform.Tree(copy.transform).Select(t => t.gameObject));
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        private static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { layer = original.layer };
            copy.activeSelf = original.activeSelf;
            Transform from = original.transform;
            copy.transform.Attach(parent);
            copy.transform.localPosition = parent == null ? from.position : from.localPosition;
            copy.transform.localRotation = parent == null ? from.rotation : from.localRotation;
            foreach (Component component in original.components.Skip(1))
            {
                // Each component is copied field by field, so a field that points at an object in
                // the original still points at it in the copy. Unity instead points such
                // references at the matching copied objects.
                component.CopyTo(copy);
            }
            foreach (Transform child in from.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            // The object leaves the scene at once, unlike Unity, which destroys it only after the
            // current frame's updates.
            obj.transform.Attach(null);
            foreach (Transform part in Transform.Tree(obj.transform))
            {
                part.gameObject.destroyed = true;
                Host.objects.Remove(part.gameObject);
            }
            Host.StopInactive();
        }

        /// <summary>
        /// The components of type T on the scene's objects that are active in the hierarchy.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        internal bool destroyed;

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating wakes the components that were never awake; deactivating stops the
        /// coroutines of what is no longer active.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Host.Wake(Transform.Tree(transform).Select(t => t.gameObject));
            }
            else
            {
                Host.StopInactive();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal bool awoken;

        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are searched here too, unlike Unity, which skips them by default.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            return Transform.Tree(transform).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform part = transform; part != null; part = part.parent)
            {
                T found = part.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        internal void CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            copy.gameObject = owner;
            owner.components.Add(copy);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine) => Host.Run(this, routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            T asset = new T();
            // Only OnEnable is called, unlike Unity, which also calls Awake on a new
            // ScriptableObject.
            Host.Call(asset, "OnEnable");
            return asset;
        }
    }

    /// <summary>
    /// Position and rotation are local to the parent; the world pose follows the parent chain.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;

        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void SetParent(Transform newParent)
        {
            Vector3 keptPosition = position;
            Quaternion keptRotation = rotation;
            Attach(newParent);
            position = keptPosition;
            rotation = keptRotation;
        }

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal static IEnumerable<Transform> Tree(Transform root) => root.children.ToList().SelectMany(Tree).Prepend(root);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }
}
