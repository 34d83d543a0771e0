// Stands in for the WinTouch gesture library (Windows touch gestures, WM_GESTURE) that DrawWindow
// listens to. There is no touch device here: the listener only keeps the control it watches and
// never raises a gesture, so DrawWindow runs with its mouse handling.
using System;
using System.Windows.Forms;

namespace WinTouch
{
    public class GestureListener
    {
        public GestureListener(Control control)
        {
            Control = control;
        }

        /// <summary>The control whose gestures are listened to.</summary>
        public Control Control { get; }

#pragma warning disable 0067 // never raised: there is no touch device
        public event EventHandler<PanEventArgs> Pan;
        public event EventHandler<PressAndTapEventArgs> PressAndTap;
        public event EventHandler<RotateEventArgs> Rotate;
        public event EventHandler<TwoFingerTapEventArgs> TwoFingerTap;
        public event EventHandler<ZoomEventArgs> Zoom;
#pragma warning restore 0067
    }

    public class PanEventArgs : EventArgs
    {
        public PanEventArgs(bool begin, bool end, System.Drawing.Point location)
        {
            Begin = begin;
            End = end;
            Location = location;
        }

        public bool Begin { get; }
        public bool End { get; }
        public System.Drawing.Point Location { get; }
    }

    public class ZoomEventArgs : EventArgs
    {
        public ZoomEventArgs(bool begin, bool end, long distance)
        {
            Begin = begin;
            End = end;
            Distance = distance;
        }

        public bool Begin { get; }
        public bool End { get; }
        /// <summary>Distance between the two fingers, in pixels.</summary>
        public long Distance { get; }
    }

    public class PressAndTapEventArgs : EventArgs { }

    public class RotateEventArgs : EventArgs { }

    public class TwoFingerTapEventArgs : EventArgs { }
}
