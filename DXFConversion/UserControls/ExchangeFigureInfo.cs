/*
 * Colour sets for drawn figures: one for outlines, black normally and red when selected, and one
 * for fills, AliceBlue and MistyRose. The other constructors take given colours and an opacity
 * that defaults to 100.
 */
using System;
using System.Drawing;
using DXFConversion.Entities;

namespace DXFConversion.UserControls
{
    [Serializable]
    public class StandardFigureInformation_DrawColor : DrawColor
    {
        /// <summary>
        /// Opacity is not set here, so it keeps whatever value DrawColor gives it.
        /// </summary>
        public StandardFigureInformation_DrawColor()
        {
            Normal = System.Drawing.Color.Black;
            Selected = System.Drawing.Color.Red;
        }

        /// <summary>
        /// One colour serves both states, so selecting a figure does not change its outline colour.
        /// </summary>
        public StandardFigureInformation_DrawColor(System.Drawing.Color color, double opacity=100)
        {
            Normal = color;
            Selected = color;
            Opacity = opacity;
        }

        public StandardFigureInformation_DrawColor(System.Drawing.Color normalColor, System.Drawing.Color selectedColor, double opacity = 100)
        {
            Normal = normalColor;
            Selected = selectedColor;
            Opacity = opacity;
        }

    }

    [Serializable]
    public class StandardFigureInformation_FillColor : DrawColor
    {
        public StandardFigureInformation_FillColor()
        {
            Normal = System.Drawing.Color.AliceBlue;
            Selected = System.Drawing.Color.MistyRose;
        }

        /// <summary>
        /// The same single-colour rule applies to fills: selection does not change the fill.
        /// </summary>
        public StandardFigureInformation_FillColor(System.Drawing.Color color, double opacity = 100)
        {
            Normal = color;
            Selected = color;
            Opacity = opacity;
        }

        public StandardFigureInformation_FillColor(System.Drawing.Color normalColor, System.Drawing.Color selectedColor, double opacity = 100)
        {
            Normal = normalColor;
            Selected = selectedColor;
            Opacity = opacity;
        }

    }
}
