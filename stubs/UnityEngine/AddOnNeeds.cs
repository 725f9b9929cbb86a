// Stand-in for the engine types the add-on stand-ins need that the rest of stubs/UnityEngine lacks: Canvas, the
// UI canvas component (Vectrosity draws its lines on one). Nothing is drawn; it keeps its settings.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public float scaleFactor { get; set; } = 1;
    }
}
