// Stand-in for the Unity engine: the built-in components the game reads or switches. On a scene object
// GetComponent gives a blank one (no physics, no drawing).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Renderer : Component
    {
        public Bounds bounds;

        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public Color color = new Color(1f, 1f, 1f);
    }

    public class Camera : Behaviour
    {
        private static readonly Camera placeholder = new Camera();

        public float orthographicSize = 5f;

        /// <summary>The scene's camera. The stand-in has no screen: a screen point is the world point itself.</summary>
        public static Camera main
        {
            get { return placeholder; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }
}
