/*
 * Editable toolbox rectangle defined by a fixed corner P1 and an Angle in degrees. The opposite
 * corner is given either as point P2 or as WidthHeight, measured in the rectangle's own unrotated
 * frame. As in ToolBox_Arc, HandleOnPropChanged keeps the two options exclusive and calls
 * ProcessAll, which derives the disabled option from the enabled one.
 */
using CommonToolsLibrary;
using System.ComponentModel;

namespace DXFConversion.UserControls.Classes
{
    [System.Serializable]
    public class ToolBox_Rectangle : ToolBox_BaseClass, IF_ToolBoxEntity, INotifyPropertyChanged
    {
        [Category("Hide")]
        public int ID { get; set; }

        [Category("Pickable")]
        public ToolBox_Point P1 { get; set; }

        [Category("Pickable")]
        public ToolBox_Rectangle_P2 P2 { get; set; }

        public ToolBox_Rectangle_WidthHeight WidthHeight { get; set; }

        private double _angle;
        /// <summary>
        /// Reading Angle folds the stored value into 0..360 and writes it back without raising an
        /// event: −30 reads as 330 and 400 reads as 40.
        /// </summary>
        public double Angle { get { while (_angle < 0) _angle += 360; while (_angle > 360) _angle -= 360; return _angle; } set { if (value != _angle) { _angle = value; OnPropertyChanged("Angle"); } } }

        public ToolBox_Rectangle()
        {
            P1 = new ToolBox_Point();
            P2 = new ToolBox_Rectangle_P2();
            WidthHeight = new ToolBox_Rectangle_WidthHeight();

            EnableEvents();
        }

        ~ToolBox_Rectangle()
        {
            DisableEvents();
        }

        public void EnableEvents()
        {
            P1.PropertyChanged += HandleOnPropChanged;
            P2.PropertyChanged += HandleOnPropChanged;
            WidthHeight.PropertyChanged += HandleOnPropChanged;
        }

        public void DisableEvents()
        {
            P1.PropertyChanged -= HandleOnPropChanged;
            P2.PropertyChanged -= HandleOnPropChanged;
            WidthHeight.PropertyChanged -= HandleOnPropChanged;
        }

        private bool InhibitOnPropChanged = false;
        public void ProcessAll()
        {
            InhibitOnPropChanged = true;

            if (P2.Enabled)
            {
                // Rotating P2 by −Angle about P1 undoes the rectangle's rotation, so Width and
                // Height become plain offsets and may be negative. With Angle 0, P1 (2,3) and P2
                // (7,1) give Width 5 and Height −2.
                double X = P2.X, Y = P2.Y;
                MyMath.RotatePoint(ref X, ref Y, -MyMath.DegToRad(Angle), P1.X, P1.Y);
                WidthHeight.Width = X - P1.X;
                WidthHeight.Height = Y - P1.Y;
            }
            if (WidthHeight.Enabled)
            {
                // The reverse step: build the unrotated corner P1 + (Width, Height), then turn it
                // by Angle about P1.
                double X = P1.X + WidthHeight.Width, Y = P1.Y + WidthHeight.Height;
                MyMath.RotatePoint(ref X, ref Y, MyMath.DegToRad(Angle), P1.X, P1.Y);
                P2.X = X;
                P2.Y = Y;
            }

            InhibitOnPropChanged = false;
        }

        /// <summary>
        /// WidthHeight is relative to P1, so it needs no change. A disabled P2 stays where it was
        /// until ProcessAll runs.
        /// </summary>
        public void Translate(double dx, double dy)
        {
            InhibitOnPropChanged = true;

            P1.X += dx;
            P1.Y += dy;

            if (P2.Enabled)
            {
                P2.X += dx;
                P2.Y += dy;
            }

            InhibitOnPropChanged = false;
        }

        /// <summary>
        /// Turning the whole rectangle adds the same degrees to Angle, so WidthHeight stays valid
        /// relative to the rotated P1. Angle's setter raises its own event.
        /// </summary>
        public void Rotate(double cx, double cy, double angle)
        {
            InhibitOnPropChanged = true;
            double DA = MyMath.DegToRad(angle), X = P1.X, Y = P1.Y;

            MyMath.RotatePoint(ref X, ref Y, DA, cx, cy);
            P1.X = X; P1.Y = Y;
            Angle += angle;

            if (P2.Enabled)
            {
                X = P2.X; Y = P2.Y;
                MyMath.RotatePoint(ref X, ref Y, DA, cx, cy);
                P2.X = X; P2.Y = Y;
            }
            InhibitOnPropChanged = false;
        }

        /// <summary>
        /// This method is not wrapped in InhibitOnPropChanged, so each write to P1, P2 or
        /// WidthHeight re-enters HandleOnPropChanged and reruns ProcessAll between steps.
        /// </summary>
        public void Scale(double x, double y, double factor)
        {
            P1.X = (P1.X - x) * factor + x;
            P1.Y = (P1.Y - y) * factor + y;

            if (P2.Enabled)
            {
                P2.X = (P2.X - x) * factor + x;
                P2.Y = (P2.Y - y) * factor + y;
            }

            if (WidthHeight.Enabled)
            {
                WidthHeight.Width *= factor;
                WidthHeight.Height *= factor;
            }
        }

        /// <summary>
        /// Editing P2's coordinates enables P2 and disables WidthHeight; editing Width or Height
        /// does the opposite. Changes to P1 also reach ProcessAll, which refreshes the disabled
        /// option.
        /// </summary>
        private void HandleOnPropChanged(object sender, PropertyChangedEventArgs e)
        {
            if (InhibitOnPropChanged) return;

            if (sender is IF_ToolBoxOption)
            {
                IF_ToolBoxOption s = sender as IF_ToolBoxOption;
                if (e.PropertyName == "Enabled")
                {
                    if (s.Enabled)
                    {
                        if (sender != P2) P2.Enabled = false;
                        if (sender != WidthHeight) WidthHeight.Enabled = false;
                    }
                }
                else s.Enabled = true;
            }

            ProcessAll();

            OnPropertyChanged(sender.GetType().Name + "." + e.PropertyName);
        }

        #region Settings Classes

        /// <summary>
        /// A ToolBox_Point with its own Enabled flag, so that P2 can act as one of the two options.
        /// </summary>
        [System.Serializable]
        public class ToolBox_Rectangle_P2 : ToolBox_Point, IF_ToolBoxOption
        {
            private bool _enabled;
            public bool Enabled { get { return _enabled; } set { if (value != _enabled) { _enabled = value; OnPropertyChanged("Enabled"); } } }
        }

        /// <summary>
        /// Width and Height are compared with MyMath.Equals before a change is raised.
        /// </summary>
        [System.Serializable]
        public class ToolBox_Rectangle_WidthHeight : ToolBox_BaseClass, IF_ToolBoxOption
        {
            private bool _enabled;
            public bool Enabled { get { return _enabled; } set { if (value != _enabled) { _enabled = value; OnPropertyChanged("Enabled"); } } }

            private double _width;
            public double Width { get { return _width; } set { if (!MyMath.Equals(value, _width)) { _width = value; OnPropertyChanged("Width"); } } }

            private double _height;
            public double Height { get { return _height; } set { if (!MyMath.Equals(value, _height)) { _height = value; OnPropertyChanged("Height"); } } }
        }

        #endregion

    }
}
