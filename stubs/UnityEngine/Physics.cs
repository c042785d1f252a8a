// Stand-in for the Unity engine's physics and rendering components, kept plain: nothing is
// simulated or drawn; the host moves objects and reports contacts with SendMessage.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public class Rigidbody : Component
    {
        Vector3 force;
        /// <summary>
        /// Unity applies the force to the simulated body; this stub only adds it to a running sum,
        /// so nothing moves.
        /// </summary>
        public void AddForce(Vector3 f) { force += f; }
        /// <summary>The forces added since the object was made.</summary>
        public Vector3 GetAccumulatedForce() { return force; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Unlike Unity, the transform's rotation and scale are ignored here; only position plus
        /// offset and size decide the result.
        /// </summary>
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 c = (Vector2)transform.position + offset;
            return System.Math.Abs(point.x - c.x) <= size.x / 2 && System.Math.Abs(point.y - c.y) <= size.y / 2;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPointAll(point).FirstOrDefault(); }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Host.LiveObjects().SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.OverlapPoint(point)).ToArray();
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name) { this.name = name; }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public enum TextureFormat { BGRA32 }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>Reads a PNG's size from its header; nothing is decoded.</summary>
        public bool LoadImage(byte[] data)
        {
            // Unity also accepts JPG and loads the pixels; here only data with the PNG signature
            // letters passes, and no pixels are kept.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}

// Standard Assets characters, in the global namespace as CivilianScript uses them.
public class AICharacterControl : UnityEngine.MonoBehaviour { }
public class ThirdPersonCharacter : UnityEngine.MonoBehaviour { }
