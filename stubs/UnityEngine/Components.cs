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
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }
}
