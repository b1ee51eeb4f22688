// Stand-in for UnityEngine's cameras (a plain projection), renderers, materials, textures, sprites, canvases and immediate GUI: state only, nothing drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            get
            {
                Camera[] all = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                // With no enabled camera tagged MainCamera, this stub falls back to the first
                // enabled camera found, unlike Unity, which returns null.
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }

        static float Aspect { get { return Screen.width / (float)Screen.height; } }
        // Half the visible height at distance z in front of the camera.
        float HalfHeight(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360.0); }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(p.z);
            if (h == 0f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(0.5f + p.x / (2f * h * Aspect), 0.5f + p.y / (2f * h), p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var local = new Vector3((position.x - 0.5f) * 2f * h * Aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always true in this stub, whatever the shader; in Unity it depends on whether the shader
        /// can run on the current hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public static class Graphics
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which renders source into dest through the
        /// material's shader.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class Renderer : Component
    {
        // Each renderer gets its own materials on first use, as Unity instantiates them; copies made by Instantiate do too.
        static readonly ConditionalWeakTable<Renderer, Material[]> owned = new ConditionalWeakTable<Renderer, Material[]>();
        public Material[] materials
        {
            get { return owned.GetValue(this, r => new[] { new Material { name = r.name + " (Instance)" } }); }
            set { owned.AddOrUpdate(this, value); }
        }
        public Material material { get { return materials[0]; } set { materials = new[] { value }; } }
    }

    public class MeshRenderer : Renderer { }

    public class Canvas : Behaviour { }

    public class TextMesh : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    [Serializable]
    public class GUIStyle { }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        /// <summary>
        /// Always false in this stub, unlike Unity, which returns true when the button is clicked.
        /// </summary>
        public static bool Button(string text) { return false; }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}
