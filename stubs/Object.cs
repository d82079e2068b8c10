// Stand-in for Unity: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, ScriptableObject) and the attributes the scripts carry. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. As in Unity, an object reference converts to bool.
    /// </summary>
    public class Object
    {
        private string _name = "";

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static implicit operator bool(Object obj)
        {
            return obj is not null;
        }

        /// <summary>
        /// Components of type T on active objects, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Components.Where(c => c.gameObject.activeSelf).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new();

        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Host.GameObjects.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            Host.Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        internal IEnumerable<MonoBehaviour> Scripts => _components.OfType<MonoBehaviour>();

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.GameObjects.FirstOrDefault(o => o.activeSelf && o.CompareTag(tag));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool TryGetComponent<T>(out T component)
        {
            return gameObject.TryGetComponent(out component);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Scripts get Awake, Start, Update and the trigger messages by name from Host.RunFrame.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// Setting it turns the object around z so that its y axis points along the value.
        /// </summary>
        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.AroundZ(MathF.Atan2(-value.x, value.y));
        }

        /// <summary>
        /// Setting it turns the object around z so that its x axis points along the value.
        /// </summary>
        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.AroundZ(MathF.Atan2(value.y, value.x));
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T { name = typeof(T).Name };
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
