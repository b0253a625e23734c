// Plain stand-in for the Unity 4 API: rendering objects that only hold what is set on them (Renderer, Material, Texture, Mesh, TextMesh...).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        [NonSerialized] bool own;

        // Like Unity, reading .material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                // The copy keeps the source's name here, while Unity's per-renderer copy gets "
                // (Instance)" appended to its name.
                if (!own) { shared = shared == null ? new Material() : new Material(shared); own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public int renderQueue = 2000;

        public Material() { }
        public Material(Material source)
        {
            objName = source.objName;
            renderQueue = source.renderQueue;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { Color v; return colors.TryGetValue(name, out v) ? v : Color.white; }
        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { Texture v; return textures.TryGetValue(name, out v) ? v : null; }
        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { } // a blank placeholder: no pixels are kept
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public enum TextAnchor { UpperLeft, MiddleLeft = 3, LowerLeft = 6 }

    public class TextMesh : Component
    {
        string _text = "";
        public string text { get { return _text; } set { _text = value ?? ""; } } // Unity keeps null as ""
        public Color color = Color.white;
        public TextAnchor anchor;
    }

    public class GUIText : Behaviour { }

    public static class RenderSettings
    {
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
    }
}
