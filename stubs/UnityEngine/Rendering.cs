// Stand-in for the game engine (UnityEngine): Camera, Rigidbody2D, Collider2D, renderers, TextMesh, Texture2D, Sprite and Animator.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get; set; } = 16f / 9f;

        // The first active, enabled camera tagged MainCamera, else the first active, enabled camera.
        public static Camera main
        {
            get
            {
                var cameras = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public bool simulated { get; set; } = true;

        // The stand-in's only physics: the body moves by its velocity each frame (no gravity, no collisions).
        internal void Move(float deltaTime)
        {
            if (!simulated)
                return;
            transform.position += (Vector3)(velocity * deltaTime);
            if (angularVelocity != 0f)
                transform.Rotate(Vector3.forward, angularVelocity * deltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
    }

    public class Texture2D : Object
    {
        public Texture2D()
        {
        }

    }

    public class Sprite : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    // Keeps the parameters it is given, so Get* answers what Set* stored; a trigger reads as a set bool.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void SetTrigger(string name) => _parameters[name] = true;
        public void SetBool(string name, bool value) => _parameters[name] = value;
        public bool GetBool(string name) => _parameters.TryGetValue(name, out var value) && value is bool b && b;
    }
}
