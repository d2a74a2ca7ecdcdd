// Stand-in for Unity's Material: holds the colour, texture, render queue and shader values set on it; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> _Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> _Floats = new Dictionary<string, float>();

        public Material() { }

        // A renderer's own copy, as Unity makes on first use of Renderer.material.
        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
            _Colors = new Dictionary<string, Color>(source._Colors);
            _Floats = new Dictionary<string, float>(source._Floats);
        }

        public Texture mainTexture { get; set; }

        public int renderQueue { get; set; } = 2000;

        // The main colour is the shader's "_Color", as in Unity.
        public Color color
        {
            get { return _Colors.TryGetValue("_Color", out Color c) ? c : Color.white; }
            set { _Colors["_Color"] = value; }
        }

        public void SetColor(string name, Color value) { _Colors[name] = value; }

        public void SetFloat(string name, float value) { _Floats[name] = value; }
    }
}
