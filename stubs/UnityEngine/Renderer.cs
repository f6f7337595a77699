// Stand-in for UnityEngine.Renderer (not the engine): draws nothing; keeps its material and
// whether it is shown.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        private Material _material;
        private Material _ownMaterial;

        /// <summary>
        /// As in the engine, reading it makes the material this renderer's own copy.
        /// </summary>
        public Material material
        {
            get
            {
                if (_material != null && _material != _ownMaterial)
                    _material = _ownMaterial = _material.Copy();
                return _material;
            }
            set { _material = value; }
        }
    }
}
