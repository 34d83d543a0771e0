/*
 * Fields shared by drawing entities: id, colour, line type, selection flag, a free-form Tag, and
 * Minimum and Maximum points created for each instance.
 */
using System;

namespace DXFConversion.Entities
{
    [Serializable()]
    public class EntityBase
    {
        public int Id;
        public int Color;
        public int LineType;
        public bool Selected;
        public object Tag;
        public Point Minimum = new Point();
        public Point Maximum = new Point();
        public EntityBase() : base()
        {
        }
    }
}
