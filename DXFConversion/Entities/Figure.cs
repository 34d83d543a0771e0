/*
 * Holds an ordered chain of Line and Arc entities as one XML-serializable figure and produces
 * transformed copies of it. Start and End come from the first and last entity, so the order of the
 * entities sets the path direction that IsClosed and the chaining code rely on. Translate, Rotate,
 * Scale, Reverse and Mirror each clone the figure to keep its header fields, empty the copy's
 * list, then refill it with transformed copies of each Line and Arc, leaving the source unchanged.
 * Most members check License.Licensed first and return null, or skip setup, when it is false.
 */
#region ***** Using *****

using System;
using System.Collections.Generic;
using System.Linq;
using DXFConversion.Entities.Interfaces;
using System.Xml.Serialization;
using DXFConversion.Entities.Extensions;

#endregion

namespace DXFConversion.Entities
{
    [Serializable()]
    [XmlInclude(typeof(Line))]
    [XmlInclude(typeof(Arc))]
    [XmlInclude(typeof(Point))]
    public class Figure : EntityBase, EntityInterface<Figure>, EntityStartStopInterface
    {
        #region ***** Fields *****
        /// <summary>
        /// The order of the entities is the drawing order of the path, and only Line and Arc
        /// members are carried through the transforming methods.
        /// </summary>
        public EntityList Entities;

        public string Layer;
        public byte mode;
        public double Z;
        public bool Visible;
        public int entityId = 0;
        #endregion

        #region ***** Ctor *****

        public Figure()
        {
            // The list is created before the license check, so Entities is never null after
            // construction, even when unlicensed; Visible stays false in that case.
            Entities = new EntityList();
            if (!License.Licensed) { return; }
            Visible = true;
        }
        #endregion

        #region ***** Properties *****
        public Point Start
        {
            get
            {
                if (!License.Licensed) return null;

                if (Entities == null) return null;
                // An empty list gives null; otherwise the start of the first entity is the
                // figure's entry point, and End mirrors this with the last entity.
                if (Entities.Count == 0) return null;
                EntityStartStopInterface start = Entities.First() as EntityStartStopInterface;
                return start.Start;
            }
        }
        public Point End
        {
            get
            {
                if (!License.Licensed) return null;

                if (Entities == null) return null;
                if (Entities.Count == 0) return null;
                EntityStartStopInterface end = Entities.Last() as EntityStartStopInterface;
                return end.End;
            }
        }

        public double Width
        {
            get
            {
                // Derived from the bounds held by EntityBase; for example, Minimum.X 2 and
                // Maximum.X 10 give a width of 8.
                return Maximum.X - Minimum.X;
            }
        }
        public double Height
        {
            get
            {
                return Maximum.Y - Minimum.Y;
            }
        }
        #endregion

        #region ***** Functions *****

        /// <summary>
        /// A figure made of one full circle counts as closed without comparing points. Otherwise it
        /// is closed when Start and End match on each axis within Settings.MinimumGapDistance; for
        /// example, (0,0) and (0.0005,0) match when that gap is at least 0.0005.
        /// </summary>
        public bool IsClosed()
        {
            if (Start == null) return false;
            if (End == null) return false;
            if (Entities.Count == 1)
            {
                var first = Entities.First();
                if (first is Arc)
                    if ((first as Arc).Circle) return true;
            }
            return Start.Equals(End);
        }
        public Figure Translate(double offsetX, double offsetY)
        {
            if (!License.Licensed) return null;

            // Clone carries over Layer, mode, Z, Visible, entityId and the bounds. Its cloned
            // entities are then dropped so the list can be rebuilt from the transformed source
            // entities in the same order.
            Figure fig = Clone();
            fig.Entities.Clear();

            // Entities of any other type are not copied into the result.
            foreach (var entity in Entities)
            {
                if (entity is Line)
                {
                    Line line = entity as Line;
                    fig.Entities.Add(line.Translate(offsetX, offsetY));
                }
                if (entity is Arc)
                {
                    Arc arc = entity as Arc;
                    fig.Entities.Add(arc.Translate(offsetX, offsetY));
                }
            }
            return fig;
        }
        public Figure Rotate(double angleInDegr, Point rotationPoint)
        {
            if (!License.Licensed) return null;

            Figure fig = Clone();
            fig.Entities.Clear();

            foreach (var entity in Entities)
            {
                if (entity is Line)
                {
                    Line line = entity as Line;
                    fig.Entities.Add(line.Rotate(angleInDegr, rotationPoint));
                }
                if (entity is Arc)
                {
                    Arc arc = entity as Arc;
                    fig.Entities.Add(arc.Rotate(angleInDegr, rotationPoint));
                }
            }
            return fig;
        }
        public Figure Scale(double scaleFactor, Point basePoint)
        {
            if (!License.Licensed) return null;

            Figure fig = Clone();
            fig.Entities.Clear();

            foreach (var entity in Entities)
            {
                if (entity is Line)
                {
                    Line line = entity as Line;
                    fig.Entities.Add(line.Scale(scaleFactor, basePoint));
                }
                if (entity is Arc)
                {
                    Arc arc = entity as Arc;
                    fig.Entities.Add(arc.Scale(scaleFactor, basePoint));
                }
            }
            return fig;
        }
        /// <summary>
        /// Inserting each reversed entity at index 0 inverts the entity order as well as each
        /// entity's direction, so the new Start is the old End: A→B, B→C becomes C→B, B→A.
        /// </summary>
        public Figure Reverse()
        {
            Figure fig = Clone();
            fig.Entities.Clear();

            foreach (var entity in Entities)
            {
                if (entity is Line) fig.Entities.Insert(0, (entity as Line).Reverse());
                if (entity is Arc) fig.Entities.Insert(0, (entity as Arc).Reverse());
            }
            return fig;
        }
        /// <summary>
        /// Each entity is mirrored across the line through p1 and p2 and inserted at index 0, so
        /// the result lists the entities in the reverse order of the source.
        /// </summary>
        public Figure Mirror(Point p1, Point p2)
        {
            Figure fig = Clone();
            fig.Entities.Clear();

            foreach (var entity in Entities)
            {
                if (entity is Line) fig.Entities.Insert(0, (entity as Line).Mirror(p1, p2));
                if (entity is Arc) fig.Entities.Insert(0, (entity as Arc).Mirror(p1, p2));
            }
            return fig;
        }
        public Figure Clone()
        {
            if (!License.Licensed) return null;

            // MemberwiseClone shares the Entities list and the bound points with the source, so
            // these are replaced. The bounds are cloned, and a null bound stays null. A fresh list
            // gets a clone of every Line and Arc.
            Figure figure = MemberwiseClone() as Figure;
            figure.Minimum = Minimum?.Clone();
            figure.Maximum = Maximum?.Clone();

            figure.Entities = new EntityList();
            foreach (var entity in Entities)
            {
                if (entity is Line) figure.Entities.Add((entity as Line).Clone());
                if (entity is Arc) figure.Entities.Add((entity as Arc).Clone());
            }
            // Update runs on the copy only after its own entity list is in place.
            figure.Update();

            return figure;
        }
        /// <summary>
        /// Resets this instance in place to an empty, visible state on layer ""; unlike the
        /// transforms, it changes the figure itself.
        /// </summary>
        public void Clear()
        {
            Entities.Clear();
            Color = 0;
            Layer = "";
            mode = 0;
            Selected = false;
            Visible = true;
            entityId = 0;
        }
        #endregion

        /// <summary>
        /// Typed Add overloads for Arc and Line sit beside the inherited Add(EntityBase). The
        /// XmlInclude attributes let XmlSerializer write and read the list's Line and Arc elements
        /// as their own types.
        /// </summary>
        [Serializable()]
        [XmlInclude(typeof(Line))]
        [XmlInclude(typeof(Arc))]
        public class EntityList : List<EntityBase>
        {
            public void Add(Arc arc) { base.Add(arc); }
            public void Add(Line line) { base.Add(line); }
        }
    }
}
