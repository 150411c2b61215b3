/*
 * Value types that set how a location square is drawn: the shadow kind and colour, and sharp or
 * smooth edges.
 */
using System.Windows.Media;

namespace WpfContainerPlan
{
    public struct Shadow
    {
        public ShadowType type;
        public Color color;
    }

    public enum ShadowType
    {
        None,
        Sharp,
        Blurred
    }

    public enum EdgesDrawingMode
    {
        Sharp,
        Smooth
    }

    public struct DrawingOptions
    {
        public Shadow shadow;
        public EdgesDrawingMode edgesMode;
    }
}
