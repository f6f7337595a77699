// Stand-in for UnityEngine.Material (not the engine): a colour.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);

        internal Material Copy()
        {
            return (Material)MemberwiseClone();
        }
    }
}
