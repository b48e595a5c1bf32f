// Stand-in for the Unity engine: textures, sprites, renderers, canvas, camera, WWWForm, video and placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public static class ImageConversion
    {
        static readonly byte[] s_png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        // Only reads the size from a PNG's IHDR chunk.
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (tex is null || data == null || data.Length < 24) return false;
            for (int i = 0; i < s_png.Length; i++) if (data[i] != s_png[i]) return false;
            tex.width = BigEndian(data, 16);
            tex.height = BigEndian(data, 20);
            return true;
        }

        static int BigEndian(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
    }

    public class RenderTexture : Texture
    {
        [NonSerialized] bool m_released;
        /// <summary>
        /// A new render texture reports IsCreated as true here until Release. In Unity it stays
        /// false until Create or first use makes it on the GPU.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void Release() => m_released = true;
        public bool IsCreated() => !m_released;
    }

    public class Sprite : Object
    {
        Sprite() { }
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture?.name };
        }
    }

    public class Material
    {
        readonly Dictionary<string, Texture> m_textures = new();
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string name, Texture value) => m_textures[name] = value;
        public Texture GetTexture(string name) => m_textures.TryGetValue(name, out var t) ? t : null;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material m_material;
        public Material material { get => m_material ??= new Material(); set => m_material = value; }
    }

    public class MeshRenderer : Renderer { }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour { }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // This stub only subtracts the rect's position, ignores the camera, rotation and
            // scale, and always succeeds. Unity projects the point through the camera onto the
            // rect's plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new();
        public void AddField(string fieldName, string value) => m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url { get; set; }
        [field: NonSerialized] public bool isPlaying { get; private set; }
        [field: NonSerialized] public bool isPaused { get; private set; }
        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Stop() { isPlaying = false; isPaused = false; }
    }
}

// Imported by a game file but unused.
namespace UnityEngine.SceneManagement
{
    internal static class Placeholder { }
}

namespace Unity.Collections.LowLevel.Unsafe
{
    internal static class Placeholder { }
}
