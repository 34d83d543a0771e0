/*
 * A plain holder for four integer bounds.
 */
namespace DXFConversion.Entities.Extensions
{
    class FigOrientationData
    {
        public int MinX, MinY, MaxX, MaxY;
    }
}
