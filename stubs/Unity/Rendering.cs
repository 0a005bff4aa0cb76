// Stand-in for the Unity engine (not Unity's code): renderers, sprites, cameras and UI images. Nothing
// is drawn; Player.Screen lists what would be.
using System;

namespace UnityEngine
{
    /// <summary>A blank placeholder for missing art: a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public Vector2 size;
        public Sprite(string name) : this(name, new Vector2(1, 1)) { }
        public Sprite(string name, Vector2 size) { this.name = name; this.size = size; }
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds => new Bounds(transform.localPosition,
            sprite == null ? Vector3.zero : Vector3.Scale(sprite.size, transform.lossyScale));
    }

    public class Camera : Behaviour
    {
        public int targetDisplay;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] UnityAction<T0> m_calls;
        public void AddListener(UnityAction<T0> call) => m_calls += call;
        public void Invoke(T0 arg0) => m_calls?.Invoke(arg0);
    }
}
