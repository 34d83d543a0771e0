/*
 * Enumerations that choose where a dimension is positioned, relative to points, a figure or an
 * angle, and which quantity it measures.
 */
namespace DXFConversion.UserControls
{
    public enum ET_DimensionPositionType { Absolute, Relative_To_P1, Relative_To_P2, RelativeAboveFigure, RelativeBelowFigure, RelativeToLeftFigure, RelativeToRightFigure, RelativeToCenter, AtAngle }
    public enum ET_DimensionType : int { Normal, Parallel, Horizontal, Vertical, Width, Height, Radius, Diameter, Angle }

}
