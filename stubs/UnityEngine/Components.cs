// Stand-in for the Unity engine: physics bodies, particles, meshes, materials, renderers, text,
// render settings, cameras, the application, input, logging, gizmos and the inspector attributes.
// Nothing is drawn and no physics is simulated; the host sends collisions with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// Pushes the body (mass 1) away from the centre, weaker with distance, none beyond radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = position - explosionPosition;
            float distance = away.magnitude;
            if (distance <= explosionRadius)
                velocity = velocity + away.normalized * (explosionForce * (1 - distance / explosionRadius));
        }
    }

    public class Rigidbody2D : Component
    {
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

        /// <summary>
        /// The material's "_Color".
        /// </summary>
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            m_floats = new Dictionary<string, float>(source.m_floats);
            m_textures = new Dictionary<string, Texture>(source.m_textures);
        }

        public void SetFloat(string name, float value) => m_floats[name] = value;

        public float GetFloat(string name) => m_floats.GetValueOrDefault(name);

        public void SetTexture(string name, Texture value) => m_textures[name] = value;

        public Texture GetTexture(string name) => m_textures.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[1];
        bool m_ownCopies;

        /// <summary>
        /// The asset the renderer uses, shared with every other user of it.
        /// </summary>
        public Material sharedMaterial
        {
            get => m_materials[0];
            set
            {
                m_materials = new[] { value };
                m_ownCopies = false;
            }
        }

        /// <summary>
        /// The renderer's own copy of its first material, made on first use.
        /// </summary>
        public Material material => materials[0];

        /// <summary>
        /// A new array of the renderer's own copies; setting it replaces them.
        /// </summary>
        public Material[] materials
        {
            get
            {
                if (!m_ownCopies)
                {
                    m_materials = m_materials.Select(material => material == null ? null : new Material(material)).ToArray();
                    m_ownCopies = true;
                }
                return (Material[])m_materials.Clone();
            }
            set
            {
                m_materials = (Material[])value.Clone();
                m_ownCopies = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientSkyColor;
    }

    public static class DynamicGI
    {
        /// <summary>
        /// Nothing to recompute: the stand-in renders nothing.
        /// </summary>
        public static void UpdateEnvironment()
        {
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The Camera on the first active object tagged "MainCamera", else null.
        /// </summary>
        public static Camera main => GameObject.s_objects.Where(gameObject => gameObject.activeSelf && gameObject.tag == "MainCamera")
            .Select(gameObject => gameObject.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// False in a built player; a host may set it to play the editor.
        /// </summary>
        public static bool isEditor { get; set; }

        /// <summary>
        /// Set by Quit; the host's loop ends there. The process is not ended.
        /// </summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Input
    {
        internal static readonly HashSet<string> s_keys = new HashSet<string>();

        public static bool GetKey(string name) => s_keys.Contains(name);

        /// <summary>
        /// For the host: holds the key down or lets it go.
        /// </summary>
        public static void SetKey(string name, bool down)
        {
            if (down)
                s_keys.Add(name);
            else
                s_keys.Remove(name);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        /// <summary>
        /// Every icon drawn, for the host to read and clear.
        /// </summary>
        public static readonly List<(Vector3 center, string name, bool allowScaling)> icons = new List<(Vector3, string, bool)>();

        public static void DrawIcon(Vector3 center, string name, bool allowScaling) => icons.Add((center, name, allowScaling));
    }

    public class SerializeField : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : Object
    {
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
