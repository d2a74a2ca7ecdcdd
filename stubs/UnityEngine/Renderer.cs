// Stand-in for Unity's Renderer: holds its materials, enabled flag and shadow mode; draws nothing.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // Per renderer instance, so a clone's copied fields never share another renderer's own materials.
        private static readonly ConditionalWeakTable<Renderer, Material[]> _Own = new ConditionalWeakTable<Renderer, Material[]>();

        private Material[] _SharedMaterials;

        public bool enabled { get; set; } = true;

        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;

        // As Unity: the first get gives this renderer its own copies, which also become its shared materials
        // (so an Instantiate afterwards starts from them); a set gives it these materials.
        public Material[] materials
        {
            get
            {
                if (!_Own.TryGetValue(this, out Material[] own))
                {
                    Material[] from = _SharedMaterials ?? new[] { new Material { name = name } };
                    own = new Material[from.Length];
                    for (int i = 0; i < from.Length; i++)
                        own[i] = new Material(from[i]);
                    _Own.Add(this, own);
                    _SharedMaterials = own;
                }
                // Returns the same array on every get; Unity's materials returns a fresh copy of
                // the array.
                return own;
            }
            set
            {
                _Own.Remove(this);
                _SharedMaterials = value;
            }
        }

        public Material material { get { return materials[0]; } }
    }
}
