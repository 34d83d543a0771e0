/*
 * Keeps an editable list of toolbox entities and turns them into figures a DrawWindow can render,
 * giving each entity a running ID that its drawn pieces share so clicks can be mapped back. Mouse
 * events from the draw window drive selection, moving, rotating and scaling according to the
 * current mouse mode. Drag state lives in fields that hold negative infinity between drags and are
 * reset on release or snap. Pick_Point mode opens a snap form next to the draw window and reports
 * the snapped point through OnPointPicked. The serializable entity classes watch their child
 * points and options, re-derive dependent values and re-raise the change as their own
 * PropertyChanged.
 */
using CommonToolsLibrary;
using CommonToolsLibrary.CommonTypes;
using CommonToolsLibrary.Settings;
using DXFConversion.Entities;
using DXFConversion.Entities.Extensions;
using DXFConversion.Popups;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DXFConversion.UserControls.Classes
{
    /// <summary>
    /// Owns the entity list and the handlers wired to the DrawWindow in the constructor, and tracks
    /// the state of the current mouse drag between successive mouse events.
    /// </summary>
    public class ToolBoxEntities
    {
        /// <summary>
        /// Load replaces this list through a ref argument, so other code should not keep its own
        /// reference to an older list.
        /// </summary>
        private List<IF_ToolBoxEntity> _entities;
        private DrawWindow _drawWindow;
        public List<IF_ToolBoxEntity> Entities
        {
            get { return _entities; }
            set { _entities = value; }
        }

        /// <summary>
        /// Non-null only while the Pick_Point snap form is open; other methods also use it as a
        /// flag to test whether that form is showing.
        /// </summary>
        private SnapBoxForm snapBoxForm = null;

        public enum ET_DrawWindowMouseMode
        {
            Select = 0,
            Move = 1,
            Rotate = 2,
            Scale = 3,
            Pick_Point = 4,
        }
        private ET_DrawWindowMouseMode _drawWindowMouseMode = ET_DrawWindowMouseMode.Select;

        /// <summary>
        /// Position where the current drag began. Scaling uses it as its fixed origin. The reset
        /// method does not clear it; the next press overwrites it.
        /// </summary>
        private double FirstMouseDownX = double.NegativeInfinity;
        private double FirstMouseDownY = double.NegativeInfinity;

        /// <summary>
        /// Last mouse position already handled in this drag. Negative infinity means no drag is in
        /// progress. The checks compare against -99999, so real coordinates must stay above that
        /// value.
        /// </summary>
        private double MouseDownX = double.NegativeInfinity;
        private double MouseDownY = double.NegativeInfinity;

        /// <summary>
        /// Pivot used for the whole rotate drag. It is computed once, on the first motion, as the
        /// centre of the first selected entity's bounding box.
        /// </summary>
        private double RotationCenterX = double.NegativeInfinity;
        private double RotationCenterY = double.NegativeInfinity;

        /// <summary>
        /// Bounding-box diagonal of the first selected entity, computed once per scale drag and
        /// used as the divisor for the scale factor.
        /// </summary>
        private double EntityLength = double.NegativeInfinity;

        public ToolBoxEntities(DrawWindow drawwindow)
        {
            this.Entities = new List<IF_ToolBoxEntity>();
            _drawWindow = drawwindow;

            _drawWindow.MouseCoordinatesChanged += drawWindowMouseCoordinatesChanged;
            _drawWindow.OnSnap += drawWindowOnSnap;
            _drawWindow.SelectionChanged += drawWindowSelectionChanged;

            // The field already holds Select, so no mode-change event fires here. The setter still
            // turns on rubber-band selection in the draw window.
            DrawWindowMouseMode = ET_DrawWindowMouseMode.Select;

            SelectedEntities = new List<IF_ToolBoxEntity>();
        }

        /// <summary>
        /// Can be raised with null when a rubber-band selection hits nothing, so handlers must
        /// accept a null entity.
        /// </summary>
        public event delegateOnToolboxEntitySelectionChanged OnEntitySelectionChanged;
        public delegate void delegateOnToolboxEntitySelectionChanged(IF_ToolBoxEntity entity);

        /// <summary>
        /// When a handler is attached, UpdateDrawWindow passes the work to it and does not rebuild
        /// the figures itself.
        /// </summary>
        public event delegateOnToolboxEntityPropertyChanged OnToolboxEntityPropertyChanged;
        public delegate void delegateOnToolboxEntityPropertyChanged(IF_ToolBoxEntity entity);

        public event delegateOnPointPicked OnPointPicked = null;
        public delegate void delegateOnPointPicked(double X, double Y);

        public event delegateOnMouseModeChanged OnDrawWindowMouseModeChanged = null;
        public delegate void delegateOnMouseModeChanged();

        public ET_DrawWindowMouseMode DrawWindowMouseMode
        {
            get
            {
                return _drawWindowMouseMode;
            }
            set
            {
                // The event fires before the field is assigned, so handlers that read
                // DrawWindowMouseMode still see the old mode.
                if (_drawWindowMouseMode != value)
                    if (OnDrawWindowMouseModeChanged != null)
                        OnDrawWindowMouseModeChanged();

                _drawWindowMouseMode = value;
                // Pick_Point makes the draw window snap to points and opens the snap form, but
                // only if it is not already open.
                if (value == ET_DrawWindowMouseMode.Pick_Point)
                {
                    _drawWindow.SnapTo = DrawWindow.ET_SnapTo.Point;

                    if (snapBoxForm == null)
                    {
                        snapBoxForm = new SnapBoxForm(_drawWindow);
                        snapBoxForm.Closing += snapBoxFormClosing;

                        int dX = 0;
                        int dY = 0;
                        // Sums the Left and Top offsets of every parent up to the first Form. The
                        // second loop keeps climbing through nested forms and MdiClient parents,
                        // so c ends at the outermost form. The draw window must have a Form
                        // ancestor for the first loop to end.
                        Control c = _drawWindow.Parent;
                        while (!(c is Form))
                        {
                            dX += c.Left;
                            dY += c.Top;
                            c = c.Parent;
                        }
                        while (c.Parent is Form || c.Parent is MdiClient)
                        {
                            dX += c.Left;
                            dY += c.Top;
                            c = c.Parent;
                        }
                        snapBoxForm.Show();
                        // Aligns the snap form's right edge with the draw window's right edge and
                        // its top with the draw window's top. Both positions are computed from the
                        // summed parent offsets.
                        snapBoxForm.Left = c.Left + dX + _drawWindow.Left + _drawWindow.Width - snapBoxForm.Width;
                        snapBoxForm.Top = c.Top + dY + _drawWindow.Top;
                    }
                }
                // Rubber-band selection in the draw window is on only in Select mode; every other
                // mode turns it off.
                _drawWindow.Selection = (value == ET_DrawWindowMouseMode.Select);
            }
        }

        /// <summary>
        /// Runs both when the user closes the snap form and when a snap closes it. It detaches
        /// itself, disposes the form, clears the field so a later Pick_Point can open a new one,
        /// and returns the mode to Select.
        /// </summary>
        private void snapBoxFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            snapBoxForm.Closing -= snapBoxFormClosing;
            snapBoxForm.Dispose();
            snapBoxForm = null;
            DrawWindowMouseMode = ET_DrawWindowMouseMode.Select;
        }

        public List<IF_ToolBoxEntity> SelectedEntities { get; set; }

        /// <summary>
        /// Deserializes into the list, then re-attaches each entity to its child points.
        /// PropertyChanged is marked NonSerialized, so those subscriptions are not stored in the
        /// file. Returns whether a list was obtained.
        /// </summary>
        public bool Load(string filename)
        {
            CommonToolsLibrary.Settings.LoadSaveObjects.Load(filename, ref _entities);
            foreach (var entity in _entities)
                entity.EnableEvents();
            return (_entities != null);
        }
        /// <summary>
        /// Detaches child handlers for the duration of the save and re-attaches them afterwards.
        /// Always returns true.
        /// </summary>
        public bool Save(string filename)
        {
            foreach (var entity in _entities)
                entity.DisableEvents();

            CommonToolsLibrary.Settings.LoadSaveObjects.Save(filename, _entities);
            
            foreach (var entity in _entities)
                entity.EnableEvents();

            return true;
        }
        /// <summary>
        /// Either hands the changed entity to the property-changed listener, or rebuilds every
        /// figure and highlights the drawn pieces of selectedEntity before redrawing.
        /// </summary>
        public void UpdateDrawWindow(IF_ToolBoxEntity selectedEntity)
        {
            if (OnToolboxEntityPropertyChanged != null)
            {
                OnToolboxEntityPropertyChanged(selectedEntity);
            }
            else
            {
                // GetFigures renumbers every entity, so the ID comparison below must come after
                // this call.
                _drawWindow.FigureInformation = this.GetFigures();

                foreach (var info in this.Entities)
                {
                    // Only the selected entity's pieces end up with Selected set; the pieces of
                    // every other figure are cleared by the inner loop.
                    if (info == selectedEntity)
                        foreach (var figureinfo in _drawWindow.FigureInformation)
                        {
                            foreach (var entity in figureinfo.Figure.Entities)
                            {
                                if (entity.Id == info.ID)
                                    entity.Selected = true;
                                else
                                    entity.Selected = false;
                            }
                        }
                }
                _drawWindow.RefreshDrawing();
            }
        }
        /// <summary>
        /// Builds one enabled figure per toolbox entity, in list order. IDs are reassigned on every
        /// call, so an ID is only valid until the next call. For example, three entities get IDs 1,
        /// 2 and 3, and every drawn piece of the second entity gets ID 2.
        /// </summary>
        public List<IStandardFigureInformation> GetFigures()
        {
            var list = new List<IStandardFigureInformation>();

            int id = 0;
            foreach (var to in this.Entities)
            {
                StandardFigureInformation fi = new StandardFigureInformation()
                {
                    Enabled = true,
                    Figure = new Figure(),
                };
                list.Add(fi);
                // The ID is incremented before it is assigned, so numbering starts at 1.
                id++;
                to.ID = id;

                Figure.EntityList entitylist = GetDrawWindowEntity(to);
                foreach (var entity in entitylist)
                {
                    entity.Id = id;
                }

                fi.Figure.Entities.AddRange(entitylist);

                fi.Figure.Update();
            }

            return list;
        }
        /// <summary>
        /// Converts one toolbox entity into draw-window entities. It first calls ProcessAll so that
        /// derived values are current; for example, a line in length/angle mode gets its end point
        /// recomputed. Types that match none of the checks give an empty list.
        /// </summary>
        private Figure.EntityList GetDrawWindowEntity(IF_ToolBoxEntity ent)
        {
            ent.ProcessAll();
            Figure.EntityList entities = new Figure.EntityList();
            if (ent is ToolBox_Line)
            {
                var temp = (ToolBox_Line)ent;
                Line line1 = new Line()
                {
                    Start = new Point(temp.StartPoint.X, temp.StartPoint.Y),
                    End = new Point(temp.EndPoint.X, temp.EndPoint.Y),
                };
                line1.Update();
                entities.Add(line1);
            }
            if (ent is ToolBox_Arc)
            {
                var temp = (ToolBox_Arc)ent;
                Arc arc = new Arc()
                {
                    Center = new Point(temp.Radius_Angles.CenterPoint.X, temp.Radius_Angles.CenterPoint.Y),
                    Radius = temp.Radius_Angles.Radius,
                    StartAngle = temp.Radius_Angles.StartAngle,
                    EndAngle = temp.Radius_Angles.EndAngle,
                    Circle = false,
                };
                arc.Update();
                entities.Add(arc);
            }
            if (ent is ToolBox_Circle)
            {
                var temp = (ToolBox_Circle)ent;
                // A circle is drawn as an Arc with Circle set and no start or end angle.
                Arc arc = new Arc()
                {
                    Center = new Point(temp.CenterPoint.X, temp.CenterPoint.Y),
                    Radius = temp.Radius,
                    Circle = true,
                };
                arc.Update();
                entities.Add(arc);
            }
            if (ent is ToolBox_Rectangle)
            {
                var temp = (ToolBox_Rectangle)ent;
                // A rectangle can expand into several entities. GetFigures gives all of them the
                // same ID, so they are selected together.
                entities.AddRectangle(temp.P1.X, temp.P1.Y, temp.WidthHeight.Width, temp.WidthHeight.Height, temp.Angle);
            }


            return entities;
        }

        /// <summary>
        /// Handle click info from DrawWindow
        /// </summary>

        private void drawWindowOnSnap(double X, double Y, IStandardFigureInformation FigInfo, EntityBase Entity)
        {
            // Closing the form runs snapBoxFormClosing, which sets the mode back to Select before
            // OnPointPicked handlers see the point.
            if (snapBoxForm != null)
            {
                snapBoxForm.Close();
            }
            if (OnPointPicked != null)
                OnPointPicked(X, Y);

            ResetDrawWindowMouseCoordinatesChangedPrivates();
        }

        /// <summary>
        /// Called on every mouse move. The first event with the left button held starts a drag;
        /// later ones apply the current mode in steps from the last handled position. Any other
        /// button state ends the drag.
        /// </summary>
        private void drawWindowMouseCoordinatesChanged(MouseButtons mousebuttons, double X, double Y)
        {
            if (snapBoxForm != null)
                snapBoxForm.BringToFront();
            if (mousebuttons == MouseButtons.Left)
            {
                if (MouseDownX < -99999)
                {
                    FirstMouseDownX = X;
                    FirstMouseDownY = Y;
                    MouseDownX = X;
                    MouseDownY = Y;
                    // Only Select mode acts on the press itself; the other modes wait for the
                    // mouse to move.
                    switch (DrawWindowMouseMode)
                    {
                        case ET_DrawWindowMouseMode.Select:
                            Select_Entity(new DXFConversion.Entities.Point(X, Y));
                            break;
                        case ET_DrawWindowMouseMode.Move:
                            break;
                        case ET_DrawWindowMouseMode.Rotate:
                            break;
                        case ET_DrawWindowMouseMode.Scale:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (DrawWindowMouseMode)
                    {
                        case ET_DrawWindowMouseMode.Select:
                            break;
                        case ET_DrawWindowMouseMode.Move:
                            // The step is measured from the last handled position. While both
                            // components stay at or below 0.1, that position is not updated, so
                            // small moves add up. For example, three moves of 0.05 in X give 0.15
                            // on the third event, and the entities are then translated by 0.15.
                            double dx = X - MouseDownX;
                            double dy = Y - MouseDownY;
                            if ((Math.Abs(dx) > 0.1) || (Math.Abs(dy) > 0.1))
                            {
                                if (SelectedEntities != null)
                                {
                                    // After the loop, ent holds the last selected entity, and only
                                    // that one is passed to UpdateDrawWindow. If nothing is
                                    // selected, it stays null.
                                    IF_ToolBoxEntity ent = null;
                                    foreach (var entity in SelectedEntities)
                                    {
                                        ent = entity;
                                        ent.Translate(dx, dy);
                                    }
                                    MouseDownX = X;
                                    MouseDownY = Y;
                                    UpdateDrawWindow(ent);
                                }
                            }
                            break;
                        case ET_DrawWindowMouseMode.Rotate:
                            if (SelectedEntities != null)
                            {
                                foreach (var entity in SelectedEntities)
                                {
                                    if (RotationCenterX < -99999)
                                    {
                                        Figure fig = new Figure();
                                        fig.Entities = GetDrawWindowEntity(entity);
                                        fig.Update();
                                        RotationCenterX = ((fig.Minimum.X + fig.Maximum.X) / 2);
                                        RotationCenterY = ((fig.Minimum.Y + fig.Maximum.Y) / 2);
                                    }
                                    // Takes the angle from the pivot to the previous position and
                                    // the angle to the current position, in degrees. Their
                                    // difference is the rotation for this step, which is applied
                                    // to every selected entity around the same pivot.
                                    double StartAngle = MyMath.RadToDeg(MyMath.GetAngle(RotationCenterX, RotationCenterY, MouseDownX, MouseDownY));
                                    double EndAngle = MyMath.RadToDeg(MyMath.GetAngle(RotationCenterX, RotationCenterY, X, Y));
                                    double angle = EndAngle - StartAngle;
                                    entity.Rotate(RotationCenterX, RotationCenterY, angle);
                                    UpdateDrawWindow(entity);
                                }
                            }
                            MouseDownX = X;
                            MouseDownY = Y;

                            break;
                        case ET_DrawWindowMouseMode.Scale:
                            if (SelectedEntities != null)
                                if (SelectedEntities.Count > 0)
                                {
                                    if (EntityLength < -99999)
                                    {
                                        Figure fig = new Figure();
                                        fig.Entities = GetDrawWindowEntity(SelectedEntities.First());
                                        fig.Update();
                                        EntityLength = (MyMath.Distance2ptn(fig.Minimum.X, fig.Minimum.Y, fig.Maximum.X, fig.Maximum.Y));
                                    }
                                    // A degenerate entity, one whose diagonal is shorter than
                                    // 0.01, stops scaling without updating the last position.
                                    if (EntityLength < 0.01)
                                        return;

                                    // The step distance is never negative, so each factor, 1 +
                                    // distance / EntityLength, is at least 1. It is applied around
                                    // the drag's starting point and compounds. For example, with a
                                    // diagonal of 10, two steps of 2 each scale by 1.2, giving
                                    // 1.44 overall.
                                    double dxx = X - MouseDownX;
                                    double dyy = Y - MouseDownY;
                                    double Distance2Move = Math.Sqrt(dxx * dxx + dyy * dyy);

                                    foreach (var entity in SelectedEntities)
                                    {
                                        entity.Scale(FirstMouseDownX, FirstMouseDownY, 1 + Distance2Move / EntityLength);
                                    }
                                }
                            MouseDownX = X;
                            MouseDownY = Y;
                            break;
                        default:
                            break;
                    }

                }


            }
            else
            {
                // A release only counts if a drag was in progress. Exactly one selected entity is
                // then reported to listeners.
                if (MouseDownX > double.NegativeInfinity)
                {
                    // mouse is released
                    if (SelectedEntities != null)
                        if (SelectedEntities.Count == 1)
                            if (OnEntitySelectionChanged != null)
                                OnEntitySelectionChanged(SelectedEntities.First());
                }
                ResetDrawWindowMouseCoordinatesChangedPrivates();
            }
        }

        /// <summary>
        /// Handles the rubber-band rectangle, whose corners arrive in real coordinates. A drawn
        /// piece is picked when its start or end point lies inside the rectangle. Every drawn piece
        /// must implement EntityStartStopInterface, because of the cast below.
        /// </summary>
        private void drawWindowSelectionChanged(double X1, double Y1, double X2, double Y2)
        {
            var pt1 = _drawWindow.RealToPixel(X1, Y1);
            var pt2 = _drawWindow.RealToPixel(X2, Y2);
            // Rectangles under 5 pixels in either direction are ignored, so a plain click is left
            // to Select_Entity.
            if (Math.Abs(pt2.X - pt1.X) < 5)
                return;
            if (Math.Abs(pt2.Y - pt1.Y) < 5)
                return;

            // InRange expects X1 <= X2 and Y1 <= Y2, so the corners are put in order first.
            if (X1 > X2)
                MyMath.Swap(ref X1, ref X2);
            if (Y1 > Y2)
                MyMath.Swap(ref Y1, ref Y2);

            List<EntityBase> myentities = new List<EntityBase>();

            if (_drawWindow.FigureInformation != null)
            {
                foreach (var info in _drawWindow.FigureInformation)
                {
                    foreach (var entity in info.Figure.Entities)
                    {
                        var add = (DXFConversion.Entities.Interfaces.EntityStartStopInterface)entity;
                        if ((add.Start != null) && (add.End != null))
                        {
                            if (InRange(X1, Y1, X2, Y2, add.Start.X, add.Start.Y))
                                myentities.Add(entity);
                            else if (InRange(X1, Y1, X2, Y2, add.End.X, add.End.Y))
                                myentities.Add(entity);
                            // Every piece that has endpoints is cleared here. Picked pieces that
                            // map to a toolbox entity are set again further down. Pieces without
                            // endpoints keep their state.
                            entity.Selected = false;
                        }
                    }
                    info.Selected = false;
                }

                // Ends as the last toolbox entity added, which is the only one reported even when
                // several are selected.
                IF_ToolBoxEntity TB_Find = null;

                SelectedEntities.Clear();
                foreach (var entity in myentities)
                {
                    IF_ToolBoxEntity TBent = this.Entities.Find(x => x.ID == entity.Id);

                    if (TBent != null)
                    {
                        // Pieces that share an ID, such as the sides of a rectangle, add their
                        // toolbox entity only once.
                        if (SelectedEntities.Find(x => x.ID == TBent.ID) == null)
                        {
                            TB_Find = TBent;
                            SelectedEntities.Add(TBent);
                        }
                        entity.Selected = true;
                    }
                }
                _drawWindow.RefreshDrawing();
                // If nothing was hit, listeners get null. If pieces were hit but none maps to a
                // toolbox entity, no event is raised.
                if (myentities.Count > 0)
                {
                    if (TB_Find != null)
                    {
                        if (OnEntitySelectionChanged != null)
                            OnEntitySelectionChanged(TB_Find);
                    }
                }
                else
                    if (OnEntitySelectionChanged != null)
                    OnEntitySelectionChanged(null);
            }

        }

        /// <summary>
        /// Inclusive bounds check. For example, for the box (0,0)–(10,5), the point (10,5) is
        /// inside and (10.1,5) is not.
        /// </summary>
        public static bool InRange(double X1, double Y1, double X2, double Y2, double X, double Y)
        {
            if (X < X1) return false;
            else if (Y < Y1) return false;
            else if (X > X2) return false;
            else if (Y > Y2) return false;
            else return true;
        }

        /// <summary>
        /// Picks the drawn piece nearest the click, with no distance limit, and clears every
        /// selection flag while scanning. It then selects every piece that shares that piece's ID
        /// and reports the matching toolbox entity. Within this class, SelectedEntities is only
        /// filled by drawWindowSelectionChanged.
        /// </summary>
        private void Select_Entity(DXFConversion.Entities.Point mousePoint)
        {
            if (mousePoint == null) return;

            EntityBase selEntity = null;
            double Dist = Double.PositiveInfinity;
            if (_drawWindow.FigureInformation != null)
            {
                foreach (var info in _drawWindow.FigureInformation)
                {
                    foreach (var entity in info.Figure.Entities)
                    {
                        double dist = DXFConversion.Entities.Extensions.EntityExtensions.DistanceTo(entity, mousePoint);
                        // The strict comparison means that when two pieces are equally close, the
                        // first one found wins.
                        if (dist < Dist)
                        {
                            Dist = dist;
                            selEntity = entity;
                        }
                        entity.Selected = false;
                    }
                    info.Selected = false;
                }

                if (selEntity != null)
                {
                    IF_ToolBoxEntity foundEntity = this.Entities.Find(x => x.ID == selEntity.Id);
                    if (foundEntity != null)
                    {
                        var entities = from x in _drawWindow.FigureInformation.SelectMany(x => x.Figure.Entities)
                                       where x.Id == selEntity.Id
                                       select x;

                        foreach (var entity in entities)
                            entity.Selected = true;

                        _drawWindow.RefreshDrawing();
                        if (OnEntitySelectionChanged != null)
                            OnEntitySelectionChanged(foundEntity);
                    }
                }
            }
        }

        /// <summary>
        /// Ends a drag by returning its markers to negative infinity, so the next cached pivot and
        /// length are computed fresh. FirstMouseDown is left unchanged.
        /// </summary>
        private void ResetDrawWindowMouseCoordinatesChangedPrivates()
        {
            MouseDownX = Double.NegativeInfinity;
            MouseDownY = Double.NegativeInfinity;
            RotationCenterX = Double.NegativeInfinity;
            RotationCenterY = Double.NegativeInfinity;
            EntityLength = Double.NegativeInfinity;
        }
    }
    #region Enabled
    /// <summary>
    /// Serializable base that raises PropertyChanged. The event field is not serialized, so
    /// subscriptions must be rebuilt after loading.
    /// </summary>
    [Serializable]
    public class ToolBox_BaseClass : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The caller's member name is the default. Subclasses pass names explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

    }
    /// <summary>
    /// Coordinate pair that notifies only when MyMath.Equals reports a changed value.
    /// </summary>
    [Serializable]
    public class ToolBox_Point : ToolBox_BaseClass
    {
        private double _x = 0d;
        private double _y = 0d;
        public double X
        {
            get { return _x; }
            set
            {
                if (!MyMath.Equals(_x, value))
                {
                    _x = value;
                    OnPropertyChanged("X");
                }
            }
        }
        public double Y
        {
            get { return _y; }
            set
            {
                if (!MyMath.Equals(_y, value))
                {
                    _y = value;
                    OnPropertyChanged("Y");
                }
            }
        }
        public ToolBox_Point()
        {
        }
    }
    /// <summary>
    /// Circle given by a centre point and a radius. Changes to the centre are re-raised as the
    /// circle's own notifications.
    /// </summary>
    [Serializable]
    public class ToolBox_Circle : ToolBox_BaseClass, IF_ToolBoxEntity
    {
        [System.ComponentModel.Category("Hide")]
        public int ID { get; set; }
        [System.ComponentModel.Category("Pickable")]
        public ToolBox_Point CenterPoint { get; set; }
        [System.ComponentModel.Category("Base")]
        private double _radius = 0;
        public double Radius
        {
            get { return _radius; }
            set
            {
                if (!MyMath.Equals(value, _radius))
                {
                    _radius = value;
                    OnPropertyChanged("Radius");
                }
            }
        }
        /// <summary>
        /// While set, centre changes made by the circle itself are not re-raised.
        /// </summary>
        private bool InhibitOnPropChanged = false;
        public ToolBox_Circle()
        {
            CenterPoint = new ToolBox_Point();
            EnableEvents();
        }

        /// <summary>
        /// Each call adds another subscription, so calls must stay paired with DisableEvents to
        /// avoid handling a change twice.
        /// </summary>
        public void EnableEvents()
        {
            CenterPoint.PropertyChanged += HandleOnPropChanged;
        }
        public void DisableEvents()
        {
            CenterPoint.PropertyChanged -= HandleOnPropChanged;
        }

        public void ProcessAll()
        {
            InhibitOnPropChanged = true;

            InhibitOnPropChanged = false;
        }

        public void Translate(double dx, double dy)
        {
            InhibitOnPropChanged = true;
            CenterPoint.X += dx;
            CenterPoint.Y += dy;
            InhibitOnPropChanged = false;
        }

        public void Rotate(double cx, double cy, double angle)
        {
            InhibitOnPropChanged = true;
            double radangle = MyMath.DegToRad(angle);

            double X = CenterPoint.X;
            double Y = CenterPoint.Y;
            MyMath.RotatePoint(ref X, ref Y, radangle, cx, cy);

            CenterPoint.X = X;
            CenterPoint.Y = Y;

            InhibitOnPropChanged = false;
        }

        /// <summary>
        /// Scales about (x, y) as p' = (p − origin) × factor + origin. For example, a centre at
        /// (4,0), origin (2,0) and factor 1.5 give (5,0), and a radius of 2 becomes 3. The radius
        /// is set through the field, so no Radius notification fires. The flag is not set here, so
        /// the centre changes do reach HandleOnPropChanged.
        /// </summary>
        public void Scale(double x, double y, double factor)
        {
            CenterPoint.X = (CenterPoint.X - x) * factor + x;
            CenterPoint.Y = (CenterPoint.Y - y) * factor + y;
            _radius *= factor;
        }

        /// <summary>
        /// Re-raises a child change under the name "TypeName.Property", for example
        /// "ToolBox_Point.X".
        /// </summary>
        private void HandleOnPropChanged(object sender, PropertyChangedEventArgs e)
        {
            if (InhibitOnPropChanged)
                return;

            ProcessAll();
            OnPropertyChanged(sender.GetType().Name + "." + e.PropertyName);
        }
    }
    /// <summary>
    /// Line defined by its start point plus one master option: either the end point or a length and
    /// angle. HandleOnPropChanged keeps only one option enabled, and ProcessAll derives the other
    /// option from it.
    /// </summary>
    [Serializable]
    public class ToolBox_Line : ToolBox_BaseClass, IF_ToolBoxEntity
    {
        [System.ComponentModel.Category("Hide")]
        public int ID { get; set; }
        [System.ComponentModel.Category("Pickable")]
        public ToolBox_Point StartPoint { get; set; }
        [System.ComponentModel.Category("Pickable")]
        public ToolBox_Line_Point2 EndPoint { get; set; }
        /// <summary>
        /// End point with an Enabled flag; when enabled, it is the master option.
        /// </summary>
        [Serializable]
        public class ToolBox_Line_Point2 : ToolBox_Point, IF_ToolBoxOption
        {
            private bool _enabled;
            public bool Enabled
            {
                get { return _enabled; }
                set
                {
                    if (value != _enabled)
                    {
                        _enabled = value;
                        OnPropertyChanged("Enabled");
                    }
                }
            }
        }

        /// <summary>
        /// Length and angle in degrees; when enabled, this pair is the master option.
        /// </summary>
        public ToolBox_Line_LengthAngle Length_Angle { get; set; }
        [Serializable]
        public class ToolBox_Line_LengthAngle : ToolBox_BaseClass, IF_ToolBoxOption
        {
            private bool _enabled;
            private double _length;
            private double _angle;
            public bool Enabled
            {
                get { return _enabled; }
                set
                {
                    if (value != _enabled)
                    {
                        _enabled = value;
                        OnPropertyChanged("Enabled");
                    }
                }
            }
            public double Length
            {
                get { return _length; }
                set
                {
                    if (!MyMath.Equals(value, _length))
                    {
                        _length = value;
                        OnPropertyChanged("Length");
                    }
                }
            }
            public double Angle
            {
                get { return _angle; }
                set
                {
                    if (!MyMath.Equals(value, _angle))
                    {
                        _angle = value;
                        OnPropertyChanged("Angle");
                    }
                }
            }
        }

        /// <summary>
        /// Not serialized, so a loaded line starts with it false.
        /// </summary>
        [NonSerialized]
        private bool InhibitOnPropChanged = false;
        public ToolBox_Line()
        {
            StartPoint = new ToolBox_Point();
            EndPoint = new ToolBox_Line_Point2();
            Length_Angle = new ToolBox_Line_LengthAngle();
            EnableEvents();
        }
        /// <summary>
        /// Detaches from the child points when the line is finalized.
        /// </summary>
        ~ToolBox_Line()
        {
            DisableEvents();
        }
        public void EnableEvents()
        {
            StartPoint.PropertyChanged += HandleOnPropChanged;
            EndPoint.PropertyChanged += HandleOnPropChanged;
            Length_Angle.PropertyChanged += HandleOnPropChanged;
        }
        public void DisableEvents()
        {
            StartPoint.PropertyChanged -= HandleOnPropChanged;
            EndPoint.PropertyChanged -= HandleOnPropChanged;
            Length_Angle.PropertyChanged -= HandleOnPropChanged;
        }
        /// <summary>
        /// Recomputes the non-master option from the master one. Both checks run in order, so if
        /// both are enabled, the end point gives the length and angle, which then give the end
        /// point again. For example, start (0,0) with length 10 at 90° gives an end point of about
        /// (0,10).
        /// </summary>
        public void ProcessAll()
        {
            InhibitOnPropChanged = true;

            if (EndPoint.Enabled)
            {
                // For example, start (1,1) and end (4,5) give a length of 5.
                Length_Angle.Length = MyMath.Distance2ptn(StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y);
                Length_Angle.Angle = MyMath.RadToDeg(MyMath.GetAngle(StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y));
            }
            if (Length_Angle.Enabled)
            {
                EndPoint.X = StartPoint.X + Length_Angle.Length * Math.Cos(MyMath.DegToRad(Length_Angle.Angle));
                EndPoint.Y = StartPoint.Y + Length_Angle.Length * Math.Sin(MyMath.DegToRad(Length_Angle.Angle));
            }

            InhibitOnPropChanged = false;
        }
        /// <summary>
        /// In length/angle mode, only the start moves. ProcessAll later re-derives the end point
        /// from it, so the whole line still moves.
        /// </summary>
        public void Translate(double dx, double dy)
        {
            InhibitOnPropChanged = true;
            StartPoint.X += dx;
            StartPoint.Y += dy;
            if (EndPoint.Enabled)
            {
                EndPoint.X += dx;
                EndPoint.Y += dy;
            }
            InhibitOnPropChanged = false;
        }
        /// <summary>
        /// In length/angle mode, the start is rotated and the same number of degrees is added to
        /// the angle, which has the same effect as rotating the end point.
        /// </summary>
        public void Rotate(double cx, double cy, double angle)
        {
            InhibitOnPropChanged = true;
            double radangle = MyMath.DegToRad(angle);

            double X = StartPoint.X;
            double Y = StartPoint.Y;
            MyMath.RotatePoint(ref X, ref Y, radangle, cx, cy);

            StartPoint.X = X;
            StartPoint.Y = Y;
            if (EndPoint.Enabled)
            {
                X = EndPoint.X;
                Y = EndPoint.Y;
                MyMath.RotatePoint(ref X, ref Y, radangle, cx, cy);

                EndPoint.X = X;
                EndPoint.Y = Y;
            }
            if (Length_Angle.Enabled)
            {
                Length_Angle.Angle += angle;
            }

            InhibitOnPropChanged = false;
        }
        /// <summary>
        /// In length/angle mode, the length is scaled instead of the end point; the end point
        /// follows on the next ProcessAll.
        /// </summary>
        public void Scale(double x, double y, double factor)
        {
            StartPoint.X = (StartPoint.X - x) * factor + x;
            StartPoint.Y = (StartPoint.Y - y) * factor + y;
            if (EndPoint.Enabled)
            {
                EndPoint.X = (EndPoint.X - x) * factor + x;
                EndPoint.Y = (EndPoint.Y - y) * factor + y;
            }
            if (Length_Angle.Enabled)
            {
                Length_Angle.Length *= factor;
            }
        }

        /// <summary>
        /// Enabling one option disables the other. Editing any other property of an option enables
        /// that option. Setting Enabled here re-enters this handler, which then disables the other
        /// option, before this call goes on to ProcessAll. For example, editing EndPoint.X makes
        /// the end point the master.
        /// </summary>
        private void HandleOnPropChanged(object sender, PropertyChangedEventArgs e)
        {
            if (InhibitOnPropChanged)
                return;

            if (sender is IF_ToolBoxOption)
            {
                IF_ToolBoxOption senderTBO = sender as IF_ToolBoxOption;

                if (e.PropertyName == "Enabled")
                {
                    if (senderTBO.Enabled == true)
                    {
                        if (sender != EndPoint) EndPoint.Enabled = false;
                        if (sender != Length_Angle) Length_Angle.Enabled = false;
                    }
                }
                else senderTBO.Enabled = true;
            }
            ProcessAll();

            OnPropertyChanged(sender.GetType().Name + "." + e.PropertyName);
        }
    }
    #endregion
}
