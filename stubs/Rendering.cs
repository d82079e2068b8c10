// Stand-in for Unity: what the scripts set for drawing (SpriteRenderer, Sprite, Texture2D,
// Animator, Canvas) and UnityEvent. Nothing is drawn; the host reads the values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> _floats = new();

        /// <summary>
        /// Any name is stored and read back here, unlike Unity, which sets only parameters its
        /// controller defines and warns on others.
        /// </summary>
        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return _floats.TryGetValue(name, out var value) ? value : 0f;
        }
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }
}
