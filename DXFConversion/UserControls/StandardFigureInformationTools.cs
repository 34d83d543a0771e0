/*
 * Wraps geometry Figure objects with display state such as name, layer, colours and enabled or
 * selected flags. ToFigureInfoList turns a plain figure list into these wrappers, copying each
 * figure so no wrapper shares geometry with the input list. Clone copies a wrapper together with
 * its own figure and colour objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DXFConversion.Entities;

namespace DXFConversion.UserControls
{
    [Serializable]
    public class StandardFigureInformation : IStandardFigureInformation
    {
        /// <summary>
        /// Only Figure gets a fresh empty object; DrawColor and FillColor start null.
        /// </summary>
        public StandardFigureInformation()
        {
            Enabled = true;
            Figure = new Figure();
        }

        public virtual string Name { get; set; }
        public virtual int Id { get; set; }
        public virtual Figure Figure { get; set; }
        public virtual bool Enabled { get; set; }
        public virtual bool Selected { get; set; }
        public virtual string Layer { get; set; }
        public virtual int Color { get; set; }
        public virtual int Mode { get; set; }
        public virtual double DrawThickness { get; set; }
        public virtual StandardFigureInformation_DrawColor DrawColor { get; set; }      
        public virtual StandardFigureInformation_FillColor FillColor { get; set; }

        /// <summary>
        /// Make a clone
        /// </summary>
        /// <returns></returns>
        public StandardFigureInformation Clone()
        {
            // MemberwiseClone copies values and string references. The three reference members are
            // then replaced, so the copy can be edited without touching the source. Null colours
            // stay null, and Figure must be non-null.
            var returned = (StandardFigureInformation)MemberwiseClone();
            returned.Figure = Figure.Clone();
            returned.DrawColor = (StandardFigureInformation_DrawColor)this.DrawColor?.Clone();
            returned.FillColor =(StandardFigureInformation_FillColor) FillColor?.Clone();
            return returned;
        }
    }

    public static class StandardFigureInformationTools
    {
        /// <summary>
        /// Make a list of StandardFigureInformation from simple Figure list
        /// </summary>
        public static List<IStandardFigureInformation> ToFigureInfoList(this List<Figure> figures)
        {
            var returnedList = new List<IStandardFigureInformation>();

            // A null list yields an empty list rather than null.
            if (figures != null)
            {
                foreach (var f in figures)
                {
                    var newFI = new StandardFigureInformation();
                    newFI.Figure = f.Clone();
                    // Name comes from the figure's layer, while the Layer property, Id and colours
                    // stay at their defaults.
                    newFI.Name = f.Layer;
                    newFI.Enabled = true;
                    // Mode is taken from the figure's mode field.
                    newFI.Mode = f.mode;
                    returnedList.Add(newFI);
                }
            }

            return returnedList;
        }
    }
}
