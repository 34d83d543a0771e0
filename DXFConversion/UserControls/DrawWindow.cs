/*
 * Displays drawing data in a WinForms control and turns mouse and touch input into pan, zoom,
 * distance measuring, rubber-band selection and point snapping. The drawing data is lists of
 * figures, machine figures, free texts and dimensions. Property setters and input handlers call
 * internRefreshDrawing, which moves to the UI thread, gathers the combined world extents of
 * figures, machine area, background image and dimension texts, and adds an optional margin. It
 * passes that box to _privateInternRefreshDrawing, which fits the DrawLib2 scale with _getScale,
 * paints every layer into an off-screen bitmap and copies that bitmap onto the picture box. A pan
 * offset, DrawOffsetX/Y, is added to every coordinate that is drawn and subtracted from every
 * pixel converted back to world units. Dimensions are built in two passes: text layout first, then
 * arrows and help lines once the pixel factor is known, because both passes convert pixel sizes
 * through draw.Factor.
 */
using DXFConversion.Entities;
using DXFConversion.Entities.Classes;
using DXFConversion.Entities.Extensions;
using DXFConversion.Entities.Interfaces;

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using CommonToolsLibrary.Drawing;
using WinTouch;
using Keyboard.Public.Classes;
using System.Linq;

namespace DXFConversion.UserControls
{
    /// <summary>
    /// Uses public delegate fields rather than events for its callbacks, so assigning one replaces
    /// any earlier handler; PropertyChanged is the only real event and, in this class, it is raised
    /// only by the Scale setter.
    /// </summary>
    public class DrawWindow : UserControl, INotifyPropertyChanged
    {
        #region Color

        /// <summary>
        /// Holds the two fallback colours and a lookup table indexed by the colour number stored on
        /// entities, figures and texts. A Transparent entry means "no override", so the caller's
        /// default colour is used for that number.
        /// </summary>
        public class DrawWindowColors
        {
            public DrawWindowColors()
            {
                DefaultDrawColor = Color.LimeGreen;
                DefaultSelectedColor = Color.Red;

                // All 256 slots start as Transparent, so every colour lookup in DrawFigure and in
                // text drawing falls back to the defaults until the caller assigns real colours to
                // specific indices.
                Table = new Color[256];
                for (int i = 0; i < 256; i++) Table[i] = Color.Transparent;
            }

            public Color DefaultDrawColor { get; set; }
            public Color DefaultSelectedColor { get; set; }

            public Color[] Table;
        }

        /// <summary>
        /// Anchors a text in world coordinates and carries two offsets measured in screen pixels.
        /// At draw time the offsets are divided by draw.Factor, so the text keeps a fixed pixel
        /// distance from its anchor at every zoom level.
        /// </summary>
        [Serializable]
        public class TextPointInformation
        {
            public TextPointInformation()
            {
                Position = new Entities.Point();
                TextPositionOffsetInDpi = new Entities.Point();
                DimensionLinePositionOffsetInDpi = new Entities.Point();
            }
            public TextPointInformation(double x, double y) : this()
            {   
                Position.X = x;
                Position.Y = y;
            }
            public Entities.Point Position { get; set; }
            public Entities.Point TextPositionOffsetInDpi { get; set; }
            public Entities.Point DimensionLinePositionOffsetInDpi { get; set; }

            /// <summary>
            /// Position and TextPositionOffsetInDpi are copied as new objects.
            /// DimensionLinePositionOffsetInDpi comes through MemberwiseClone, so the clone and the
            /// original share that object; getSingleDimensionFigureInfo only reads it.
            /// </summary>
            public TextPointInformation Clone()
            {
                TextPointInformation p = (TextPointInformation)MemberwiseClone();
                p.Position = this.Position.Clone();
                p.TextPositionOffsetInDpi = this.TextPositionOffsetInDpi.Clone();
                return p;
            }
        }

        /// <summary>
        /// Text colour is chosen in this order when drawing: DrawColor.Normal if DrawColor is set,
        /// otherwise Colors.Table[Color] if the index is inside the table and its entry is not
        /// Transparent, otherwise Colors.DefaultDrawColor.
        /// </summary>
        [Serializable]
        public class StandardTextInformation
        {
            private int _fontSize = 0;
            public TextPointInformation Point { get; set; }

            public double Angle { get; set; }
            /// <summary>
            /// Once a Font is assigned, the getter reports that font's size truncated to an int
            /// (9.75 reads as 9), and the setter rebuilds the font with the new size while keeping
            /// its family, style, unit and character set. Without a font, the value is only stored,
            /// and Font keeps returning Control.DefaultFont at its own size.
            /// </summary>
            public int FontSize
            {
                get
                {
                    if (_font != null) return (int)_font.Size;
                    return _fontSize;
                }
                set
                {
                    _fontSize = value;
                    if (_font != null)
                    {
                        _font = new Font(_font.FontFamily, _fontSize, _font.Style, _font.Unit, _font.GdiCharSet);
                    }
                }
            }
            private Font _font;
            /// <summary>
            /// The getter never returns null. Assigning null makes it fall back to
            /// Control.DefaultFont again; text measuring and drawing rely on this.
            /// </summary>
            public Font Font
            {
                get
                {
                    if (_font == null) return Control.DefaultFont;
                    return _font;
                }
                set
                {
                    _font = value;
                }
            }
            public string Text { get; set; }
            public int Color { get; set; }
            public virtual StandardFigureInformation_DrawColor DrawColor { get; set; }


            /// <summary>
            /// Point stays null here. Text drawing in _privateInternRefreshDrawing reads
            /// info.Point.Position without a null check, so a text built with this constructor
            /// needs a Point before it is added to TextInformation. Color -1 means "no table
            /// colour".
            /// </summary>
            public StandardTextInformation()
            {
                Point = null;
                Text = "";
                Color = -1;
            }

            public StandardTextInformation(double x, double y, string text, int color) : this()
            {
                Point = new TextPointInformation(x, y);
                Text = text;
                Color = color;
            }

            public StandardTextInformation(Entities.Point p, string text, int color) : this()
            {
                Point = new TextPointInformation(p.X, p.Y);
                Text = text;
                Color = color;
            }

            /// <summary>
            /// The Color overloads set DrawColor and leave the numeric Color at -1, so the
            /// DrawColor branch of the colour choice always decides these texts.
            /// </summary>
            public StandardTextInformation(double x, double y, string text, Color color) : this()
            {
                Point = new TextPointInformation(x, y);
                Text = text;
                DrawColor = new StandardFigureInformation_DrawColor(color, 100);
            }
            public StandardTextInformation(Entities.Point p, string text, Color color) : this()
            {
                Point = new TextPointInformation(p.X, p.Y);
                Text = text;
                DrawColor = new StandardFigureInformation_DrawColor(color, 100);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// OnRefreshDrawing receives the off-screen bitmap after every layer has been painted but
        /// before the bitmap is copied to the screen. A handler can therefore draw extra content
        /// onto it and have that content shown in the same frame.
        /// </summary>
        public delegate void delegateOnRefreshDrawing(Bitmap drawing);
        
        #endregion

        #region Events
        public delegate void delegateDrawWindow_MouseCoordinatesChanged(MouseButtons mousebuttons, double X, double Y);
        public delegate void delegateDrawWindow_NewLengthMeasured(double length);
        public delegate void delegateDrawWindow_Rescaled(double newscale);
        public delegate void delegateDrawWindow_OnMouseClick(MouseEventArgs e);
        public delegate void delegateDrawWindow_OnMouseDoubleClick(MouseEventArgs e);

        public delegate void delegateDrawWindow_OnMouseDown(MouseEventArgs e);
        public delegate void delegateDrawWindow_OnMouseUp(MouseEventArgs e);
        public delegate void delegateDrawWindow_OnMouseMove(MouseEventArgs e);

        public delegate void delegateDrawWindow_SelectionChanged(double X1, double Y1, double X2, double Y2);
        public delegate void delegateDrawWindo_OnSnap(double X, double Y, IStandardFigureInformation FigInfo, EntityBase Entity);

        /// <summary>
        /// Each field holds at most one handler chain. The control checks for null before calling a
        /// field, so leaving a field unassigned simply skips that notification.
        /// </summary>
        public delegateDrawWindow_MouseCoordinatesChanged MouseCoordinatesChanged;
        public delegateDrawWindow_NewLengthMeasured NewLengthMeasured;
        public delegateDrawWindow_Rescaled Rescaled;
        public delegateDrawWindow_OnMouseDoubleClick OnMouseDoubleClick;
        public delegateDrawWindow_OnMouseClick OnMouseClick;
        /// <summary>
        /// OnMouseDown, OnMouseUp and OnMouseMove use the click delegate type; its signature
        /// matches the dedicated down, up and move delegates declared above.
        /// </summary>
        public delegateDrawWindow_OnMouseClick OnMouseDown;
        public delegateDrawWindow_OnMouseClick OnMouseUp;
        public delegateDrawWindow_OnMouseClick OnMouseMove;
        public delegateDrawWindow_SelectionChanged SelectionChanged;
        public delegateDrawWindo_OnSnap OnSnap;

        public delegateOnRefreshDrawing OnRefreshDrawing;



        #endregion

        /// <summary>
        /// Point makes the pressed position itself the snap point. EndOf, MiddleOf, Intersection
        /// and Center search the figures on every mouse move that is not a drag. Any value other
        /// than Nothing switches off pan, measure and selection.
        /// </summary>
        public enum ET_SnapTo
        {
            Nothing     = 0,
            Point       = 1,
            EndOf       = 2,
            MiddleOf    = 3,
            Intersection= 4,
            Center      = 5            
        };
        public enum ET_PanMode
        {
            LeftMouseButton = 0,
            RightMouseButton = 1
        };
        /// <summary>
        /// The values are cast to int and compared in internRefreshDrawing. A stored margin type of
        /// 0, which matches neither case, means no margin.
        /// </summary>
        public enum ET_MargintType
        {
            Fixed = 1,
            Percentage = 2
        };

        /// <summary>
        /// Holds the current scale, Factor, and the world/pixel transforms (TranslateX/Y, CodeX/Y).
        /// Its Graph is pointed at a fresh bitmap Graphics by _getScale, or at the window Graphics
        /// by Line; later calls draw onto whichever target was set last.
        /// </summary>
        private DrawLib2 draw = new DrawLib2();
        /// <summary>
        /// Corners of the rubber-band selection in world units, with the pan offset already
        /// removed. The first corner is set on mouse down and the second on mouse up, where the two
        /// are sorted before SelectionChanged fires.
        /// </summary>
        private double _selectionX1;
        private double _selectionY1;
        private double _selectionX2;
        private double _selectionY2;

        /// <summary>
        /// Pan offset in world units. Every draw helper adds it, and every pixel-to-world
        /// conversion subtracts it. Pan drags and ZoomTo change it; Reset sets it back to 0.
        /// </summary>
        double DrawOffsetX = 0;
        double DrawOffsetY = 0;


        /// <summary>
        /// World rectangle X1..X2, Y1..Y2 that the background image is stretched over. While an
        /// image is set, this rectangle also widens the auto-fit extents.
        /// </summary>
        private Image backgroundimage;
        private double backgroundimage_X1;
        private double backgroundimage_Y1;
        private double backgroundimage_X2;
        private double backgroundimage_Y2;

        private GestureListener _gesture;

        public delegateMultiTouchOnPan OnMultiTouchPan;
        public delegateMultiTouchOnPressAndTap OnMultiTouchPressAndTap;
        public delegateMultiTouchOnRotate OnMultiTouchRotate;
        public delegateMultiTouchOnTwoFingerTap OnMultiTouchTwoFingerTap;
        public delegateMultiTouchOnZoom OnMultiTouchZoom;

        Thread ApplyScaleThread;
        /// <summary>
        /// Starts at most one ApplyScale thread. If the previous thread is still running, the
        /// request is dropped, so a burst of scale changes produces one redraw instead of many. The
        /// redraw posts itself back to the UI thread through internRefreshDrawing.
        /// </summary>
        protected void CheckApplyScale()
        {
            if (ApplyScaleThread != null)
            {
                if (ApplyScaleThread.IsAlive) return;
            }
            ApplyScaleThread = new Thread(ApplyScale);
            ApplyScaleThread.Name = "ApplyScale";
            ApplyScaleThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread. internRefreshDrawing sees InvokeRequired and re-posts itself
        /// with BeginInvoke, so the actual painting happens on the UI thread.
        /// </summary>
        protected virtual void ApplyScale()
        {
            // do not remove the sleep line
            // userer interface startup needs the sleep
            Thread.Sleep(5);    
            internRefreshDrawing();
        }

        public delegate void delegateMultiTouchOnPan(PanEventArgs e);
        public delegate void delegateMultiTouchOnPressAndTap(PressAndTapEventArgs e);
        public delegate void delegateMultiTouchOnRotate(RotateEventArgs e);
        public delegate void delegateMultiTouchOnTwoFingerTap(TwoFingerTapEventArgs e);
        public delegate void delegateMultiTouchOnZoom(ZoomEventArgs e);

        /// <summary>
        /// Used only to re-post SetHeadIntern to the UI thread when it is called from another
        /// thread.
        /// </summary>
        private delegate void delegateVoid();

        #region Figure objects

        /// <summary>
        /// _winTouch is the requested multitouch mode. _mouseEvents records whether the MouseMove
        /// handler is attached, so it is never attached twice. _prevWinTouch becomes true once the
        /// gesture listener exists.
        /// </summary>
        bool _measure = false;
        bool _winTouch = false;
        bool _mouseEvents = false;

        bool _prevWinTouch = false;

        // Head 
        double head_X = 0.0;
        /// <summary>
        /// The last values passed to SetHead are kept here so that SetHeadIntern can re-place the
        /// head marker after every redraw, pan or zoom.
        /// </summary>
        double head_Y = 0.0;
        double head_Diameter = 0.0;
        Color head_Color;
        bool head_autoScale = true;

        // intern arguments
        double prevDiameter = -999;
        /// <summary>
        /// The -999 start values differ from any real diameter, factor or scale by more than 0.01,
        /// which forces the first SetHeadIntern call to size the head.
        /// </summary>
        double prevFactor = -999;
        double prevScale = -999;

        #endregion

        /// <summary>
        /// The overlay shapes are parented to the shape container, and the container is parented to
        /// the picture box, so the overlays are drawn over the picture. Because _winTouch is still
        /// false here, MouseMove is always attached at construction. Pan is on by default.
        /// </summary>
        public DrawWindow()
        {
            InitializeComponent();

            // set default drawcolors
            Colors           = new DrawWindowColors();

            // The wheel handler zooms around MousePointerX/Y, which MouseMove records, rather than
            // the position carried by the wheel event.
            this.pictWindow.MouseWheel += new MouseEventHandler(pictWindow_MouseWheel);
            
            // create the shape container
            SelectionWindow.Parent = DrawWindowShapeContainer;
            lineMeasure.Parent = DrawWindowShapeContainer;
            line_Snap.Parent = DrawWindowShapeContainer;
            circle_Snap.Parent = DrawWindowShapeContainer;
            DrawWindowShapeContainer.Parent = pictWindow;

            // watch for mouse events
            pictWindow.MouseClick += new MouseEventHandler(pictWindow_MouseClick);
            pictWindow.MouseDown  += new MouseEventHandler(pictWindow_MouseDown);
            pictWindow.MouseUp    += new MouseEventHandler(pictWindow_MouseUp);

            // The container covers the whole picture while it is visible, so presses on it are
            // routed to the same MouseDown handler as presses on the picture box.
            this.DrawWindowShapeContainer.MouseDown += pictWindow_MouseDown;
            if (!_winTouch) EnableMouseEvents();

            // create the head part
            Head.Parent = pictWindow;

            #region default settings

            
            Pan = true;

            #endregion

            // The handler ignores its arguments, so nulls are fine. This call performs the first
            // layout and the first draw.
            DrawWindow_Resize(null, null);
         }

        /// <summary>
        /// Flags the bitmap for recreation at the next _getScale and lays out the children. The
        /// coordinate bar takes a strip at the bottom and the picture gets the rest, clamped at 0;
        /// a height of 526 with a 25-pixel label leaves 501 for the picture. The shape container is
        /// kept the same size as the picture.
        /// </summary>
        private void DrawWindow_Resize(object sender, EventArgs e)
        {
            xUsercontrolWasResized = true;
            pictWindow.Left = 0;
            pictWindow.Top = 0;
            pictWindow.Width = Width;
            
            if (_showCoordinates)
            {
                int height = this.Height - lbl_coo.Height;
                if (height < 0) height = 0;
                pictWindow.Height = height;
                lbl_coo.Left = (this.Width - lbl_coo.Width);
                lbl_coo.Top = pictWindow.Height;
            }
            else pictWindow.Height = Height;
            this.lbl_coo.Visible = _showCoordinates;

            DrawWindowShapeContainer.Left = 0;
            DrawWindowShapeContainer.Top = 0;
            DrawWindowShapeContainer.Width = pictWindow.Width;
            DrawWindowShapeContainer.Height = pictWindow.Height;

            lbl_DemoVersion.Left = pictWindow.Width - lbl_DemoVersion.Width - 3;
            lbl_DemoVersion.Top = 3;

            internRefreshDrawing();
        }

        /// <summary>
        /// The container is shown only while at least one overlay shape is visible, so an idle
        /// container does not cover the picture. It must be called after every change to an
        /// overlay's visibility.
        /// </summary>
        private void CheckShapeContainer()
        {
            DrawWindowShapeContainer.Visible = (lineMeasure.Visible || SelectionWindow.Visible || line_Snap.Visible || circle_Snap.Visible);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// the fore- and background color
        /// </summary>
        public new Color BackColor
        {
            get { return pictWindow.BackColor; }
            // draw.Clear uses this colour at every refresh, so a change shows in full after the
            // next redraw; the coordinate label follows it immediately.
            set
            {
                pictWindow.BackColor = value;
                lbl_coo.BackColor = value;

                base.BackColor = value;
            }
        }
        /// <summary>
        /// the foregroundcolor
        /// </summary>
        public new Color ForeColor
        {
            // The getter reads the coordinate label. The setter updates both labels but does not
            // change base.ForeColor.
            get { return lbl_coo.ForeColor; }
            set
            {
                lbl_coo.ForeColor = value;
                lbl_measure.ForeColor = value;
            }
        }

        /// <summary>
        /// The border style of the drawing window
        /// </summary>
        public new BorderStyle BorderStyle
        {
            get { return pictWindow.BorderStyle; }
            set
            {
                pictWindow.BorderStyle = value;
            }
        }

        bool _showCoordinates = true;
        /// <summary>
        /// Hides or shows the coordinatebar below the drawing window
        /// </summary>
        public bool ShowCoordinates
        {
            get { return _showCoordinates; }
            // Layout and redraw happen only when the value actually changes.
            set
            {
                if (_showCoordinates != value)
                {
                    _showCoordinates = value;
                    DrawWindow_Resize(null, null);
                }
            }
        }

        /// <summary>
        /// the exact bounds of the showed drawing
        /// </summary>
        public System.Drawing.Rectangle RealDrawingBounds
        {
            // ClientRectangle excludes the border, so half of the difference between outer and
            // client size is the border offset. For example, a picture 432 pixels wide with a
            // client width of 430 gives X = 1. The result is in this control's coordinates.
            get
            {
                System.Drawing.Rectangle r = pictWindow.ClientRectangle;
                int X = (pictWindow.Width - r.Width) / 2;
                int Y = (pictWindow.Height - r.Height) / 2;
                r.Location = new System.Drawing.Point(r.Location.X + pictWindow.Location.X + X, r.Location.Y + pictWindow.Location.Y + Y);
                return r;
            }
        }
        /// <summary>
        /// List containing all figures
        /// </summary>
        public List<IStandardFigureInformation> FigureInformation { get; set; }
        /// <summary>
        /// List containing all machine figures
        /// </summary>
        public List<IStandardFigureInformation> MachineInformation { get; set; }

        /// <summary>
        /// List containing all figures
        /// </summary>
        public List<StandardTextInformation> TextInformation { get; set; }
        /// <summary>
        /// List containing all figures
        /// </summary>
        public List<StandardDimensionInformation> DimensionInformation { get; set; }

        /// <summary>
        /// Size is the arrowhead length and help-line overshoot in world units. TextGap moves the
        /// text away from the dimension line. DimensionGap is the distance from the figure extents
        /// for the Relative*Figure placements, and the arc radius for AtAngle when it is above
        /// 0.01.
        /// </summary>
        public class DimensionStyle
        {
            public double Size { get; set; }
            public Font Font { get; set; }
            public Color ArrowLineColor { get; set; }
            public Color HelpLineColor { get; set; }
            public Color DimensionTextColor { get; set; }
            public double TextGap { get; set; }
            public double DimensionGap { get; set; }

            public DimensionStyle()
            {
                Size = 5d;
                Font = SystemFonts.DefaultFont;
                ArrowLineColor = Color.Black;
                HelpLineColor = Color.DarkGray;
                DimensionTextColor = Color.Black;
                TextGap = 0d;
                DimensionGap = 0d;
            }

            /// <summary>
            /// The copy is shallow, so the clone and the original share the same Font instance.
            /// </summary>
            public DimensionStyle Clone()
            {
                DimensionStyle d = (DimensionStyle)MemberwiseClone();
                return d;
            }
        }

        private void initDimensionStyle()
        {
            // Replaces any current default with a fresh style whose DimensionGap is 10 and whose
            // other values come from the DimensionStyle constructor.
            _defaultDimensionStyle = new DimensionStyle()
            {
                TextGap = 0d,
                DimensionGap = 10
            };

        }
        DimensionStyle _defaultDimensionStyle = null;
        /// <summary>
        /// default: {TextGap = 0, DimensionGap = 10}
        /// </summary>
        public DimensionStyle DefaultDimensionStyle 
        {
            // The style is created lazily. Assigning null rebuilds the default rather than storing
            // null, so the getter never returns null.
            get 
            {
                if (_defaultDimensionStyle == null) initDimensionStyle();
                return _defaultDimensionStyle;
            }
            set
            {
                if (value == null)
                {
                    initDimensionStyle();
                }
                else _defaultDimensionStyle = value;
            }
        }


        float _scale = 100;
        /// <summary>
        /// the scale in percent, pictWindow_MouseWheel changes it by ZoomChangeRate
        /// </summary>
        public float Scale
        {
            get { return _scale; }
            set
            {
                // Changes of 0.01 or less are ignored. The stored value is clamped to at least
                // 0.01, so assigning 0 gives 0.01. Then PropertyChanged and Rescaled fire, and a
                // redraw is scheduled on the worker thread.
                if (Math.Abs(_scale - value) > 0.01)
                {
                    _scale = value;
                    if (_scale < 0.01) _scale = (float)0.01;
                    OnPropertyChanged("Scale");

                    Rescaled?.Invoke(_scale);
                    CheckApplyScale();
                }
            }
        }

        /// <summary>
        /// Gets the shape container on top of the drawing
        /// </summary>
        public Microsoft.VisualBasic.PowerPacks.ShapeContainer ShapeContainer
        {
            get { return DrawWindowShapeContainer; }
        }

        bool _pan = false;
        /// <summary>
        /// Gets or sets whether this action is enabled (true) or not (false)
        /// </summary>
        public bool Pan
        {
            get { return _pan; }
            set
            {
                // Turning pan on clears measure, selection and snapping first. Turning it off
                // affects only pan. Measure, Selection and SnapTo follow the same pattern, so at
                // most one action is active at a time.
                if (value)
                {
                    ResetActionBits();
                }
                _pan = value;
            }
        }

        /// <summary>
        /// Gets or sets the pan mode; Left or right mouse button
        /// </summary>
        public ET_PanMode PanMode { get; set; }
        ET_SnapTo _snapTo = ET_SnapTo.Nothing;
        /// <summary>
        /// Gets or sets whether this action is enabled and what kind of snapping is necessary
        /// </summary>
        public ET_SnapTo SnapTo
        {
            get { return _snapTo; }
            // Any value other than Nothing clears the other actions. Snapping is also switched
            // back to Nothing by the next mouse press, so each snap serves one click.
            set
            {
                if (value != ET_SnapTo.Nothing) ResetActionBits();
                _snapTo = value;
            }
        }

        /// <summary>
        /// Gets or sets whether this action is enabled (true) or not (false)
        /// </summary>
        public bool Measure
        {
            get { return _measure; }
            set
            {
                // Turning measuring off hides the length label and the rubber line at once,
                // instead of waiting for the next mouse up.
                if (value)
                {
                    ResetActionBits();
                }
                _measure = value;
                if (!_measure)
                {
                    lbl_measure.Visible = false;
                    lineMeasure.Visible = false;
                    CheckShapeContainer();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether this action is enabled (true) or not (false)
        /// </summary>
        public bool MultiTouch
        {
            get { return _winTouch; }
            set
            {
                // Gestures are attached only when there is machine or figure data. Otherwise the
                // request stays pending in _winTouch, and _privateInternRefreshDrawing attaches
                // the gestures after a later refresh. Turning the mode off unhooks and drops the
                // listener and restores MouseMove.
                if (value)
                {
                    this._winTouch = true;
                    if (dataAvailable())
                        EnableGestures();
                }
                else
                {
                    if (this._winTouch)
                    {
                        if (this._gesture != null)
                        {
                            this._gesture.Pan -= pictWindow_OnPan;
                            this._gesture.PressAndTap -= pictWindow_OnPressAndTap;
                            this._gesture.Rotate -= pictWindow_OnRotate;
                            this._gesture.TwoFingerTap -= pictWindow_OnTwoFingerTap;
                            this._gesture.Zoom -= pictWindow_OnZoom;
                            this._gesture = null;
                        }
                    }
                    EnableMouseEvents();
                    _winTouch = false;
                    _prevWinTouch = false;
                }
            }
        }

        /// <summary>
        /// MouseMove is detached while gestures are active, because pan gestures feed the mouse
        /// handlers synthetic events instead. The listener and its subscriptions are created only
        /// once.
        /// </summary>
        private void EnableGestures()
        {
            DisableMouseEvents();
            if (this._gesture == null)
            {
                this._gesture = new GestureListener(this);
                this._gesture.Pan += pictWindow_OnPan;
                this._gesture.PressAndTap += pictWindow_OnPressAndTap;
                this._gesture.Rotate += pictWindow_OnRotate;
                this._gesture.TwoFingerTap += pictWindow_OnTwoFingerTap;
                this._gesture.Zoom += pictWindow_OnZoom;
                this._prevWinTouch = true;
            }
        }
        /// <summary>
        /// Guarded by _mouseEvents, so repeated calls never attach MouseMove twice.
        /// </summary>
        private void EnableMouseEvents()
        {
            if (!_mouseEvents)
            {
                this.pictWindow.MouseMove += new MouseEventHandler(pictWindow_MouseMove);
                this._mouseEvents = true;
            }
        }
        private void DisableMouseEvents()
        {
            if (_mouseEvents)
            {
                this.pictWindow.MouseMove -= pictWindow_MouseMove;
                this._mouseEvents = false;
            }
        }
        /// <summary>
        /// Gets or sets whether the machine is shown
        /// </summary>
        public bool ShowMachine
        {
            get { return _showMachine; }
            // These Show* setters redraw only when the value changes. ShowMachine also decides
            // whether MinimumArea widens the auto-fit extents.
            set
            {
                if (_showMachine != value)
                {
                    _showMachine = value;
                    internRefreshDrawing();
                }
            }
        }
        /// <summary>
        /// Gets or sets whether the texts are shown
        /// </summary>
        public bool ShowTexts
        {
            get { return _showTexts; }
            set
            {
                if (_showTexts != value)
                {
                    _showTexts = value;
                    internRefreshDrawing();
                }
            }
        }
        /// <summary>
        /// Gets or sets whether the dimensions are shown
        /// </summary>
        public bool ShowDimensions
        {
            get { return _showDimensions; }
            set
            {
                if (_showDimensions != value)
                {
                    _showDimensions = value;
                    internRefreshDrawing();
                }
            }
        }

        bool _selection = false;
        public bool Selection
        {
            get { return _selection; }
            set
            {
                // Turning selection off hides the rubber-band rectangle and updates the
                // container's visibility in the same call.
                if (value)
                {
                    ResetActionBits();
                }
                _selection = value;
                if (!_selection) SelectionWindow.Visible = false;
                CheckShapeContainer();
            }
        }
        #region Area
        /// <summary>
        /// A mutable pair of doubles, separate from Entities.Point. It is used for extent
        /// calculations and as the result type of the pixel/world conversions.
        /// </summary>
        public class Point
        {
            public double X;
            public double Y;
            public Point()
            {

            }
            public Point(double x, double y)
            {
                X = x;
                Y = y;
            }
        }
        /// <summary>
        /// The parameterless constructor builds an empty, inverted box (+infinity minimum,
        /// -infinity maximum). Math.Min/Max against such a box always returns the other operand.
        /// </summary>
        public class Area
        {
            public Point Minimum = new Point();
            public Point Maximum = new Point();
            public Area()
            {
                Minimum = new Point(double.PositiveInfinity, double.PositiveInfinity);
                Maximum = new Point(double.NegativeInfinity, double.NegativeInfinity);
            }

            public Area(double minX, double minY, double maxX, double maxY)
            {
                Minimum = new Point(minX, minY);
                Maximum = new Point(maxX, maxY);
            }
        }
        /// <summary>
        /// Starts as an empty box, so it changes nothing until MinimumArea is assigned. It is used
        /// only while ShowMachine is true.
        /// </summary>
        Area _area = new Area(double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, double.NegativeInfinity);

        public Area MinimumArea
        {
            get { return _area; }
            // The assigned object is kept by reference, and reversed bounds are swapped in place
            // per axis; for example Minimum.X 10 and Maximum.X 2 become 2 and 10. An axis is left
            // alone when either of its bounds is infinite, so an empty box stays empty.
            set
            {
                _area = value;
                // correct a_area
                if ((!double.IsInfinity(_area.Minimum.X)) && (!double.IsInfinity(_area.Maximum.X)))
                {
                    if (_area.Minimum.X > _area.Maximum.X) CommonToolsLibrary.MyMath.Swap<double>(ref _area.Minimum.X, ref _area.Maximum.X);
                }
                if ((!double.IsInfinity(_area.Minimum.Y)) && (!double.IsInfinity(_area.Maximum.Y)))
                {
                    if (_area.Minimum.Y > _area.Maximum.Y) CommonToolsLibrary.MyMath.Swap<double>(ref _area.Minimum.Y, ref _area.Maximum.Y);
                }
            }
        }

        /// <summary>
        /// Writes the fields directly and bypasses the setters. The measure label, measure line and
        /// selection rectangle are therefore not hidden here.
        /// </summary>
        private void ResetActionBits()
        {
            _pan = false;
            _measure = false;
            _selection = false;
            _snapTo = ET_SnapTo.Nothing;
        }

        #endregion

        #region zoom

        float _zoomChangeRate = 1;

        /// <summary>
        /// Gets or sets the change rate when you zoom in or zoom out
        /// </summary>
        public float ZoomChangeRate
        {
            get { return _zoomChangeRate; }
            // The absolute value is stored. It is the number of percent points that the wheel and
            // pinch gestures add to or subtract from Scale, and it is also the lowest scale those
            // gestures can reach.
            set { _zoomChangeRate = (float)Math.Abs(value); }
        }

        #endregion

        #region drawcolor
        /// <summary>
        /// contains all drawcolors for the drawing window
        /// </summary>
        public DrawWindowColors Colors { get; set; }
        #endregion
        /// <summary>
        /// Gets the actually measured length
        /// </summary>
        public float MeasuredLength { get; private set; }

        /// <summary>
        /// Invalidates the drawing window
        /// </summary>
        public new void Invalidate()
        {
            // Only triggers Paint, which copies the last rendered bitmap; nothing is rendered
            // again.
            pictWindow.Invalidate();
        }
        /// <summary>
        /// Resets the drawing window to 100% and Panoffset = 0
        /// </summary>
        public void Reset()
        {
            // When the scale is already 100, assigning it would be ignored by the Scale setter, so
            // a redraw is requested directly so that the cleared pan offset still shows.
            DrawOffsetX = 0;
            DrawOffsetY = 0;
            if (Math.Abs(this.Scale - 100) < 0.01) CheckApplyScale();
            else Scale = 100;
        }
        bool _showMachine = false;
        bool _showTexts = true;
        bool _showDimensions = true;

        /// <summary>
        /// Gets the data in the dxf structure and converts this into visible figures.
        /// </summary>
        /// <param name="dxfData">source DXFdata</param>
        public void FromDXFData(DXFdata dxfData)
        {
            // Refills the existing list instance instead of replacing it, so callers that hold a
            // reference to FigureInformation see the new content. No redraw is triggered.
            if (FigureInformation == null) FigureInformation = new List<IStandardFigureInformation>();
            FigureInformation.Clear();
            FigureInformation.AddRange(dxfData.Figures.ToFigureInfoList());
        }
        /// <summary>
        /// Puts the visible figures into a dxf structure
        /// </summary>
        /// <param name="dxfData">destination DXFdata</param>
        /// <returns></returns>
        public void ToDXFData(DXFdata dxfData)
        {
            // The destination is cleared even when there are no figures. Figures that are not
            // enabled are skipped. Each figure is cloned before its mode is set, so changing the
            // exported data later does not touch the displayed figures.
            dxfData.Figures.Clear();
            if (FigureInformation == null) return;
            foreach (IStandardFigureInformation info in FigureInformation)
            {
                if (info.Enabled != true) continue;
                Figure fig = info.Figure.Clone();
                fig.mode = (byte)info.Mode;
                dxfData.Figures.Add(fig);
            }
        }

        /// <summary>
        /// Selects the figure at the given index
        /// </summary>
        /// <param name="index">index of the selected figure</param>
        /// <returns></returns>
        public bool SelectFigure(int index)
        {
            // Follows the SelectFigures rules: every other figure is deselected, and false is
            // returned if the index is out of range.
            return (SelectFigures(new int[] { index }));
        }

        /// <summary>
        /// Clears both the figure flag and the figure's entity selection, skipping null entries.
        /// FigureInformation must not be null here.
        /// </summary>
        private void ClearFigureSelection()
        {
            for (int i = 0; i < FigureInformation.Count; i++)
            {
                if (FigureInformation[i] == null) continue;
                FigureInformation[i].Selected = false;
                FigureInformation[i].Figure.ClearSelection();
            }
        }

        /// <summary>
        /// Selects the figures in the indexes array
        /// </summary>
        /// <param name="indexes">array of figure indexes to be selected</param>
        /// <returns></returns>
        public bool SelectFigures(int[] indexes)
        {
            // Valid indices are selected and invalid ones are skipped, but any invalid index makes
            // the result false. With 3 figures, {0, 99} selects figure 0 and returns false. A
            // redraw happens in every case.
            bool retValue = true;
            ClearFigureSelection();
            for (int i = 0; i < indexes.Length; i++)
            {
                if ((indexes[i] >= 0) && (indexes[i] < FigureInformation.Count))
                {
                    FigureInformation[indexes[i]].Selected = true;
                }
                else retValue = false;
            }
            internRefreshDrawing();
            return retValue;
        }

        /// <summary>
        /// Selects the entity at the given figure and entity index
        /// </summary>
        /// <param name="figureIndex">the current figure</param>
        /// <param name="entityIndex">the selected entity in the figure</param>
        /// <returns></returns>
        public bool SelectEntity(int figureIndex, int entityIndex)
        {
            // Clears every figure selection and then marks a single entity. Out-of-range indices
            // are ignored, and the method returns true regardless.
            ClearFigureSelection();
            if ((figureIndex >= 0) && (figureIndex < FigureInformation.Count))
            {
                if ((entityIndex >= 0) && (entityIndex < FigureInformation[figureIndex].Figure.Entities.Count))
                {
                    EntityBase ent = FigureInformation[figureIndex].Figure.Entities[entityIndex];
                    ent.Selected = true;
                }
            }
            this.internRefreshDrawing();
            return true;
        }
        /// <summary>
        /// Shows the head at the given position
        /// </summary>
        /// <param name="X">x position in mm</param>
        /// <param name="Y">y position in mm</param>
        /// <param name="Diameter">diameter in mm</param>
        /// <param name="color">color of the head</param>
        /// <param name="Visible">true if the head should be visible</param>
        public void SetHead(double X, double Y, double Diameter, Color color, bool Visible)
        {
            SetHead(X, Y, Diameter, color, Visible, true);
        }

        /// <summary>
        /// Hiding returns before the arguments are stored, so the previous position, size and
        /// colour are kept for the next visible call.
        /// </summary>
        public void SetHead(double X, double Y, double Diameter, Color color, bool Visible, bool ScaleHead)
        {
            if (!Visible) 
            {
                Head.Visible = false;
                return;
            }
            Head.Visible = true;
            head_X = X;
            head_Y = Y;
            head_Diameter = Diameter;
            head_Color = color;
            head_autoScale = ScaleHead;
            SetHeadIntern();  // this procedure should be called if color head_Color was changed
        }

        /// <summary>
        /// The marker is resized only when the diameter changed, or when auto-scaling is on and the
        /// factor or the scale changed. Resizing is skipped while Factor is not positive, which
        /// avoids zero-size markers before the first fit. With diameter 10, Factor 2 and Scale 150,
        /// the width is 10*2*150/100 = 30 px; without auto-scaling, the diameter is used directly
        /// as pixels. The position is recomputed on every call and centres the marker on the head
        /// point.
        /// </summary>
        private void SetHeadIntern()
        {
            if (this.InvokeRequired) { this.BeginInvoke(new delegateVoid(SetHeadIntern)); return; }
            if ((Math.Abs(head_Diameter - prevDiameter) > 0.01) ||
                ((((Math.Abs(draw.Factor - prevFactor) > 0.01) || (Math.Abs(this.Scale - prevScale) > 0.01))) && (head_autoScale))
                )
            {
                if (draw.Factor > 0)
                {
                    prevDiameter = head_Diameter;
                    prevFactor = draw.Factor;
                    prevScale = Scale;
                    if (head_autoScale)
                    {
                        Head.Width = (int)(head_Diameter * draw.Factor * Scale / 100);
                    }
                    else
                    {
                        Head.Width = (int)(head_Diameter);
                    }
                    Head.Height = Head.Width;
                }
            }


            DXFConversion.UserControls.DrawWindow.Point pt = RealToPixel(head_X, head_Y);
            Head.Left = (int)(pt.X - Head.Width / 2);
            Head.Top  = (int)(pt.Y - Head.Height / 2);
            Head.FillColor = head_Color;
        }

        /// <summary>
        /// returns the minimum and maximum x and y values of all figures
        /// </summary>
        /// <param name="figures">List of figures to be searched through</param>
        /// <param name="Minimum">Minimum coordinates</param>
        /// <param name="Maximum">Maximum coordinates</param>
        private void GetMinMaxFigure(List<IStandardFigureInformation> figures, ref Point Minimum, ref Point Maximum)
        {
            // Each figure is replaced by the result of Update before its Minimum and Maximum are
            // read. Null entries and entries without a figure are skipped. Disabled figures still
            // count towards the extents.
            if (Minimum == null) Minimum = new Point(double.PositiveInfinity, double.PositiveInfinity);
            if (Maximum == null) Maximum = new Point(double.NegativeInfinity, double.NegativeInfinity);
            foreach (IStandardFigureInformation info in figures)
            {
                if (info == null) continue;
                if (info.Figure == null) continue;
                info.Figure = info.Figure.Update();

                    Minimum.X = Math.Min(Minimum.X, info.Figure.Minimum.X);
                    Minimum.Y = Math.Min(Minimum.Y, info.Figure.Minimum.Y);
                    Maximum.X = Math.Max(Maximum.X, info.Figure.Maximum.X);
                    Maximum.Y = Math.Max(Maximum.Y, info.Figure.Maximum.Y);
            }
        }

        /// <summary>
        /// Only stores the image and its world rectangle. The change shows at the next refresh.
        /// </summary>
        public void SetBackgroundImage(Image image, double x1, double y1, double x2, double y2)
        {
            backgroundimage = image;
            backgroundimage_X1 = x1;
            backgroundimage_Y1 = y1;
            backgroundimage_X2 = x2;
            backgroundimage_Y2 = y2;
        }

        /// <summary>
        /// Refreshes the drawingwindow
        /// </summary>
        public void RefreshDrawing()
        {
            // Also resets the margin to none, because this overload calls internRefreshDrawing
            // with margin type 0.
            RefreshDrawing(true);
        }

        bool xUsercontrolWasResized = false;
        /// <summary>
        /// Refreshes the drawingwindow
        /// </summary>
        /// <param name="clear">true = clear background</param>
        public void RefreshDrawing(bool clear)
        {
            // Setting intern_x1..y2 back to -infinity switches internRefreshDrawing from the fixed
            // rectangle back to auto-fit extents, because only intern_x1 is tested for infinity
            // there.
            intern_x1 = double.NegativeInfinity;
            intern_y1 = double.NegativeInfinity;
            intern_x2 = double.NegativeInfinity;
            intern_y2 = double.NegativeInfinity;
            internRefreshDrawing(clear, 0, 0);
        }

        /// <summary>
        /// Refreshes the drawingwindow
        /// </summary>
        /// <param name="clear">true = clear background</param>
        public void RefreshDrawing(bool clear, ET_MargintType marginType, double marginValue)
        {
            // Does not clear a fixed rectangle set earlier, so the margin is applied around that
            // rectangle if one is active.
            this.internRefreshDrawing(clear, (int)marginType, marginValue);
        } 

        /// <summary>
        /// A fixed viewport in world units. While intern_x1 is finite, every refresh, including pan
        /// and resize refreshes, uses this box instead of the computed extents.
        /// </summary>
        double intern_x1 = Double.NegativeInfinity;
        double intern_y1 = Double.NegativeInfinity;
        double intern_x2 = Double.NegativeInfinity;
        double intern_y2 = Double.NegativeInfinity;
        /// <summary>
        /// Refreshes the drawingwindow with set rectangle
        /// </summary>
        public void RefreshDrawing(bool clear, double minX, double minY, double maxX, double maxY)
        {
            // Draws immediately with exactly this box and no margin. The box is remembered, so
            // later internal refreshes keep showing the same area until RefreshDrawing(bool)
            // clears it.
            intern_x1 = minX;
            intern_y1 = minY;
            intern_x2 = maxX;
            intern_y2 = maxY;
            getDimensionInformation();
            getDimensionFigureInformation(intern_x1, intern_y1, intern_x2, intern_y2);
            this._privateInternRefreshDrawing(clear, intern_x1, intern_y1, intern_x2, intern_y2);
        }

        /// <summary>
        /// Fixes the scale to the given extents and builds the arrows and help lines of the
        /// dimensions with that pixel factor.
        /// </summary>
        private void getDimensionFigureInformation(double minX, double minY, double maxX, double maxY)
        {
            // The scale must be fitted first, because getSingleDimensionFigureInfo converts the
            // pixel offsets of the text layout into world units with this Factor.
            _getScale(minX, minY, maxX, maxY);

            _dimensionInformation = new List<IStandardFigureInformation>();

            foreach (DimensionInfo info in _dimensionInfo)
            {
                var v = getSingleDimensionFigureInfo(info, Factor);
                if (v != null) _dimensionInformation.AddRange(v);
            }
        }

        /// <summary>
        /// Remembered by internRefreshDrawing so that refreshes started from pan, resize or
        /// property setters keep the margin of the last explicit refresh.
        /// </summary>
        int _lastMarginType = 0;    // 0=none, 1=fixed, 2=percentage
        double _lastMarginValue = 0;

        delegate void delegateinternRefreshDrawing(bool clear, int marginType, double marginValue);
        private void internRefreshDrawing() { internRefreshDrawing(true); } 
        private void internRefreshDrawing(bool clear) { internRefreshDrawing(clear, _lastMarginType, _lastMarginValue); }
        private void internRefreshDrawing(bool clear, int marginType, double marginValue)
        {
            // BeginInvoke queues the call and returns at once, so a refresh requested from another
            // thread happens later on the UI thread.
            if (this.InvokeRequired) { this.BeginInvoke(new delegateinternRefreshDrawing(internRefreshDrawing), new object[]{clear, marginType, marginValue}); return; }
            _lastMarginType = marginType;
            _lastMarginValue = marginValue;
            
            // calculate the minimum and maximum of the figures
            // beware to include dimensions, because they may stretch the picturebox
            List<IStandardFigureInformation> figs = new List<IStandardFigureInformation>();
            if (FigureInformation != null) figs.AddRange(FigureInformation);
            if ((ShowMachine) && (MachineInformation != null)) figs.AddRange(MachineInformation);
            getDimensionInformation();
            if ((ShowDimensions) && (_dimensionInformation != null)) figs.AddRange(_dimensionInformation);
            List<DrawWindow.StandardTextInformation> texts = new List<StandardTextInformation>();
            if (ShowTexts)
            {
                if (TextInformation != null) texts.AddRange(TextInformation);
                if (_dimensionInfo != null) texts.AddRange(_dimensionInfo.Select(x => x.textInfo));
            }

            // The totals start as an empty inverted box, so anything that follows can only widen
            // it.
            Point TotalMinimum = new Point(Double.PositiveInfinity, Double.PositiveInfinity);
            Point TotalMaximum = new Point(Double.NegativeInfinity, Double.NegativeInfinity);
            GetMinMaxFigure(figs, ref TotalMinimum, ref TotalMaximum);

            // include the minimum and maximum limits
            if (ShowMachine)
            {
                TotalMinimum.X = Math.Min(TotalMinimum.X, _area.Minimum.X);
                TotalMinimum.Y = Math.Min(TotalMinimum.Y, _area.Minimum.Y);
                TotalMaximum.X = Math.Max(TotalMaximum.X, _area.Maximum.X);
                TotalMaximum.Y = Math.Max(TotalMaximum.Y, _area.Maximum.Y);
            }
            if (backgroundimage != null)
            {
                TotalMinimum.X = Math.Min(TotalMinimum.X, backgroundimage_X1);
                TotalMinimum.Y = Math.Min(TotalMinimum.Y, backgroundimage_Y1);
                TotalMaximum.X = Math.Max(TotalMaximum.X, backgroundimage_X2);
                TotalMaximum.Y = Math.Max(TotalMaximum.Y, backgroundimage_Y2);
            }
                    

            // An infinite X bound means no figure produced usable extents. If the list still holds
            // entries, the bitmap is only cleared on a unit scale and shown, and the method
            // returns. If the list is empty, a zero-size box at the origin is used so dimensions
            // and texts can still be laid out.
            if ((Double.IsInfinity(TotalMinimum.X)) || (Double.IsInfinity(TotalMaximum.X)))
            {
                if (figs.Any())
                {
                    _getScale(0, 0, 1, 1);
                    draw.Clear(BackColor);
                    OnRefreshDrawing?.Invoke(drawImage);
                    drawWindowGraph = this.pictWindow.CreateGraphics();
                    drawWindowGraph.DrawImage(drawImage, new Rectangle(0, 0, this.pictWindow.Width, this.pictWindow.Height), 0, 0, drawImage.Width, drawImage.Height, GraphicsUnit.Pixel);
                    return;
                }
                
                TotalMinimum = new Point(0, 0);
                TotalMaximum = new Point(0, 0);
            }

            
            if (_dimensionInfo != null)
            {
                // Fits the scale to the figure extents, builds the arrows and help lines with that
                // Factor, then widens the box by the dimension texts, whose pixel sizes are
                // converted with the same Factor.
                getDimensionFigureInformation(TotalMinimum.X, TotalMinimum.Y, TotalMaximum.X, TotalMaximum.Y);

                GetMinMaxTexts(_dimensionInfo, ref TotalMinimum, ref TotalMaximum);
            }

            double minx = TotalMinimum.X;
            double miny = TotalMinimum.Y;
            double maxx = TotalMaximum.X;
            double maxy = TotalMaximum.Y;
            // A fixed rectangle overrides everything computed above, including the dimension
            // texts.
            if (!double.IsInfinity(intern_x1))
            {
                minx = intern_x1;
                miny = intern_y1;
                maxx = intern_x2;
                maxy = intern_y2;
                
            }
            // Fixed adds marginValue world units on every side. Percentage multiplies the longer
            // side by marginValue as a fraction, so a 200 by 100 box with 0.05 gets 10 units on
            // each side. Any other type adds nothing.
            double margin = 0;
            switch (marginType)
            {
                case (int)ET_MargintType.Fixed: margin = marginValue; break;
                case (int)ET_MargintType.Percentage: margin = Math.Max(maxx - minx, maxy - miny) * marginValue; break;
            }
            minx = minx - margin;
            miny = miny - margin;
            maxx = maxx + margin;
            maxy = maxy + margin;
            
            _privateInternRefreshDrawing(clear, minx, miny, maxx, maxy);
        }

        double prev_minx = -999;
        double prev_miny = -999;
        double prev_maxx = -999;
        double prev_maxy = -999;

        /// <summary>
        /// The off-screen bitmap is shared by the refresh path and by Paint. drawWindowGraph is a
        /// Graphics on the picture box that is used for direct output.
        /// </summary>
        Bitmap drawImage;
        Graphics drawWindowGraph;

        /// <summary>
        /// Scale is stored in percent and passed to draw as a ratio, so 150 becomes 1.5. The bitmap
        /// is recreated after a resize and is at least 10 by 10 pixels. A new Graphics is created
        /// on every call and draw is pointed at it before GetScale fits the box.
        /// </summary>
        private void _getScale(double minX, double minY, double maxX, double maxY)
        {
            double ratio = _scale / 100;

            if ((drawImage == null) || (xUsercontrolWasResized))
            {
                drawImage = new Bitmap(Math.Max(pictWindow.Width, 10), Math.Max(pictWindow.Height, 10));
                xUsercontrolWasResized = false;
            }
            draw.Graph = Graphics.FromImage(drawImage);
            draw.GetScale(minX, minY, maxX, maxY, ratio);
        }

        delegate void delegateRefreshDrawing(bool clear, double minX, double minY, double maxX, double maxY);
        /// <summary>
        /// When the license check fails, the method returns before anything is scaled or drawn.
        /// Layers are painted in this order: background image, enabled machine figures, figures,
        /// dimension lines, texts. After that, OnRefreshDrawing runs, the bitmap is copied to the
        /// screen, and the head, pending gestures and demo label are updated.
        /// </summary>
        private void _privateInternRefreshDrawing(bool clear, double minX, double minY, double maxX, double maxY)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new delegateRefreshDrawing(_privateInternRefreshDrawing), new object[] { clear, minX, minY, maxX, maxY });
                return;
            }
            
            if (!License.CheckLicense()) return;
            
            _getScale(minX, minY, maxX, maxY);

            draw.Clear(BackColor);
            // draw background image
            if (backgroundimage != null)
            {
                // The image rectangle is shifted by the pan offset like all figures, so the image
                // moves with them.
                draw.Image(backgroundimage, DrawOffsetX + backgroundimage_X1, DrawOffsetY + backgroundimage_Y1, DrawOffsetX + backgroundimage_X2, DrawOffsetY + backgroundimage_Y2);
            }

            if ((ShowMachine) && (MachineInformation != null))
            {
                foreach (IStandardFigureInformation info in MachineInformation.Where(x => x.Enabled))
                {
                    info.Figure.Visible = info.Enabled;
                    info.Figure.Selected = info.Selected;
                    // Machine figures use one colour for both states: light grey, or the Normal
                    // colour of their own DrawColor when one is set.
                    DrawColor de = new DrawColor(Color.LightGray, Color.LightGray);
                    if (info.DrawColor != null) de = new DrawColor(info.DrawColor.Normal, info.DrawColor.Normal);
                    DrawFigure(info.Figure, de, info.FillColor);
                }
            }
            if (FigureInformation != null)
            {
                foreach (IStandardFigureInformation info in FigureInformation)
                {
                    if (info == null) continue;
                    if (info.Figure == null) continue;
                    // Visible mirrors Enabled, and DrawFigure returns early for invisible figures,
                    // so disabled figures stay in the list but are not drawn.
                    info.Figure.Visible = info.Enabled;
                    info.Figure.Selected = info.Selected;
                    DrawColor de = new DrawColor(Colors.DefaultDrawColor, Colors.DefaultSelectedColor);
                    if (info.DrawColor != null) de = info.DrawColor;
                    DrawFigure(info.Figure, de, info.FillColor);
                }
            }

            if ((ShowDimensions) && (_dimensionInformation != null))
            {
                foreach (IStandardFigureInformation info in _dimensionInformation)
                {
                    if (info == null) continue;
                    if (info.Figure == null) continue;
                    info.Figure.Visible = info.Enabled;
                    info.Figure.Selected = info.Selected;
                    DrawColor de = new DrawColor(Colors.DefaultDrawColor, Colors.DefaultSelectedColor);
                    if (info.DrawColor != null) de = info.DrawColor;
                    DrawFigure(info.Figure, de, info.FillColor);
                }
            }

            // Dimension texts are taken from _dimensionInfo, which was built during the extent
            // pass, so they match the arrows drawn above.
            List<StandardTextInformation> texts = new List<StandardTextInformation>();
            if (TextInformation != null) texts.AddRange(TextInformation);
            if (_dimensionInfo != null) texts.AddRange(_dimensionInfo.Select(x => x.textInfo));
            if (ShowTexts)
            {
                foreach (StandardTextInformation info in texts)
                {
                    Color tcolor = Colors.DefaultDrawColor;
                    if (info.DrawColor != null) tcolor = info.DrawColor.Normal;
                    else if ((info.Color >= 0) && (info.Color < Colors.Table.Length) && (Colors.Table[info.Color] != System.Drawing.Color.Transparent)) tcolor = Colors.Table[info.Color];
                    // The pixel offset is turned into world units by dividing by Factor; an offset
                    // of -40 px at Factor 4 moves the anchor by -10 units. The clone keeps the
                    // stored position unchanged.
                    DXFConversion.Entities.Point p = info.Point.Position.Clone();
                    p.X += info.Point.TextPositionOffsetInDpi.X / draw.Factor;
                    p.Y += info.Point.TextPositionOffsetInDpi.Y / draw.Factor;
                    DrawText(p.X, p.Y, info.Text, info.Font, tcolor, info.Angle);
                }
            }

            OnRefreshDrawing?.Invoke(drawImage);

            // The bitmap is stretched to the current picture size, which matches it whenever the
            // bitmap was recreated after a resize.
            drawWindowGraph = this.pictWindow.CreateGraphics();
            drawWindowGraph.DrawImage(drawImage, new Rectangle(0, 0, this.pictWindow.Width, this.pictWindow.Height), 0, 0, drawImage.Width, drawImage.Height, GraphicsUnit.Pixel);
            if (Head.Visible) SetHeadIntern();

            // multi touch
            if (_winTouch)
            {
                // Attaches the gestures that MultiTouch deferred, once a refresh finds figure or
                // machine data.
                if (!_prevWinTouch)
                {
                    if (dataAvailable()) EnableGestures();
                }
            }

            lbl_DemoVersion.Visible = !License.LicenseApproved;
        }

        /// <summary>
        /// Reports whether there is any machine or figure data. This decides whether gestures can
        /// be attached.
        /// </summary>
        private bool dataAvailable()
        {
            if (MachineInformation != null) if (MachineInformation.Count() > 0) return (true);
            if (FigureInformation != null) if (FigureInformation.Count() > 0) return (true);
            return(false);
        }

        /// <summary>
        /// Repaints from the cached bitmap, so covering and uncovering the window shows the last
        /// render without recomputing extents.
        /// </summary>
        private void pictWindow_Paint(object sender, PaintEventArgs e)
        {
            if (drawImage == null) return;
            e.Graphics.DrawImage(drawImage, new Rectangle(0, 0, this.pictWindow.Width, this.pictWindow.Height), 0, 0, drawImage.Width, drawImage.Height, GraphicsUnit.Pixel);
        }

        #region private draw procedures
        private void DrawFigures(List<Figure> figures, DrawColor drawColor, DrawColor fillColor)
        {
            foreach (Figure fig in figures) DrawFigure(fig, drawColor, fillColor);
        }

        /// <summary>
        /// Draws a single line
        /// </summary>
        /// <param name="X1">x position of the start point</param>
        /// <param name="Y1">y position of the start point</param>
        /// <param name="X2">x position of the end point</param>
        /// <param name="Y2">y position of the end point</param>
        /// <param name="color">the color of the line</param>
        public void Line(double X1, double Y1, double X2, double Y2, Color color)
        {
        	// Draws straight onto the window, not onto the bitmap, so the line disappears at the
        	// next refresh or Paint. It also leaves draw.Graph pointing at the window until
        	// _getScale points it at a new bitmap Graphics.
        	if (drawWindowGraph == null) drawWindowGraph = this.pictWindow.CreateGraphics();
        	draw.Graph = drawWindowGraph;
            draw.Line(DrawOffsetX + X1, DrawOffsetY + Y1, DrawOffsetX + X2, DrawOffsetY + Y2, color);
        }

        /// <summary>
        /// Each of these wrappers adds the pan offset before passing world coordinates to draw,
        /// which keeps every layer aligned with DrawOffsetX/Y.
        /// </summary>
        private void DrawLine(double X1, double Y1, double X2, double Y2, Color color, DrawLib2.etDrawStyle lineType)
        {
            draw.Line(DrawOffsetX + X1, DrawOffsetY + Y1, DrawOffsetX + X2, DrawOffsetY + Y2, color, lineType);
        }
        private void DrawArc(double cX, double cY, double radius, double startAngle, double endAngle, bool CW, Color color, DrawLib2.etDrawStyle lineType)
        {
            draw.Arc(DrawOffsetX + cX, DrawOffsetY + cY, radius, startAngle, endAngle, CW, color, lineType);
        }
        private void DrawCircle(double cX, double cY, double radius, Color color, DrawLib2.etDrawStyle lineType)
        {
            draw.Circle(DrawOffsetX + cX, DrawOffsetY + cY, radius, color, lineType);
        }
        private void DrawCircle(double cX, double cY, double radius, Color color, Color fillColor, DrawLib2.etDrawStyle lineType)
        {
            draw.Circle(DrawOffsetX + cX, DrawOffsetY + cY, radius, color, fillColor, lineType);
        }
        private void DrawRectangle(double X1, double Y1, double X2, double Y2, Color color, DrawLib2.etDrawStyle lineType)
        {
            draw.Rectangle(DrawOffsetX + X1, DrawOffsetY + Y1, DrawOffsetX + X2, DrawOffsetY + Y2, color, lineType);
        }
        private void DrawRectangle(double X1, double Y1, double X2, double Y2, Color color, Color fillColor)
        {
            draw.Rectangle(DrawOffsetX + X1, DrawOffsetY + Y1, DrawOffsetX + X2, DrawOffsetY + Y2, color, fillColor);
        }

        /// <summary>
        /// These hand the segment to draw.AddLine/AddArc instead of stroking it. DrawFigure then
        /// calls draw.Update once for the figure, with its outline and fill colours.
        /// </summary>
        private void AddLine(double X1, double Y1, double X2, double Y2)
        {
            draw.AddLine(DrawOffsetX + X1, DrawOffsetY + Y1, DrawOffsetX + X2, DrawOffsetY + Y2);
        }
        private void AddArc(double cX, double cY, double radius, double startAngle, double endAngle, bool CW)
        {
            draw.AddArc(DrawOffsetX + cX, DrawOffsetY + cY, radius, startAngle, endAngle, CW);
        }

        private void DrawText(double X1, double Y1, string Text, Color color)
        {
            draw.Text(DrawOffsetX + X1, DrawOffsetY + Y1, Text, color);
        }

        private void DrawText(double X1, double Y1, string Text, Color color, double angle)
        {
            draw.Text(DrawOffsetX + X1, DrawOffsetY + Y1, Text, color, angle);
        }

        private void DrawText(double X1, double Y1, string Text, Font font, Color color, double angle)
        {
            draw.Text(DrawOffsetX + X1, DrawOffsetY + Y1, Text, font, color, angle);
        }

        /// <summary>
        /// A copy of a line that carries the colour already chosen for it, so that DrawFigure can
        /// stroke it again on top of the fill.
        /// </summary>
        class LineC : Entities.Line
        {
            public Color color { get; set; }
            /// <summary>
            /// The start, end and line type of the given line are copied into this LineC before
            /// the copy is returned.
            /// </summary>
            public LineC From(Line line)
            {
                this.Start = line.Start.Clone();
                this.End = line.End.Clone();
                this.LineType = line.LineType;
                return (LineC)this.Clone();
            }
        }
        /// <summary>
        /// The arc counterpart of LineC. Radius and the angles come along through MemberwiseClone,
        /// and DrawFigure reads them when it strokes the arc again.
        /// </summary>
        class ArcC : Entities.Arc
        {
            public Color color { get; set; }
            /// <summary>
            /// The start, end, centre, direction and line type of the given arc are copied into
            /// this ArcC before the copy is returned.
            /// </summary>
            public ArcC From(Arc line)
            {
                this.Start = line.Start.Clone();
                this.End = line.End.Clone();
                this.Center = line.Center.Clone();
                this.ClockWise = line.ClockWise;
                this.LineType = line.LineType;
                return (ArcC)this.MemberwiseClone();
            }
        }


        /// <summary>
        /// Without a fill colour, each entity is stroked at once. With a fill colour, lines and
        /// open arcs go into draw's outline and are filled together by draw.Update; entities with
        /// their own colour index are then stroked again on top so that their edges stay visible.
        /// Full circles are drawn on their own in both modes.
        /// </summary>
        private void DrawFigure(Figure fig, DrawColor drawColor, DrawColor fillColor)
        {
            List<object> fills = new List<object>();
            bool showFill = false;

            if (fig == null) return;
            if (!fig.Visible) return;

            for (int i = 0; i < fig.Entities.Count; i++)
            {
                EntityBase ent = fig.Entities[i];

                if (ent is DXFConversion.Entities.Line)
                {
                    DXFConversion.Entities.Line rec = ent as DXFConversion.Entities.Line;

                    // Selected colour if the figure or the entity is selected. Otherwise Normal,
                    // overridden by the entity's table colour (1..255) or, when the entity has
                    // none, by the figure's. For example, entity colour 0 and figure colour 3 with
                    // Table[3] blue gives blue. Transparent table entries are ignored.
                    Color theDrawColor = drawColor.Selected;
                    if ((!fig.Selected) && (!rec.Selected))
                    {
                        theDrawColor = drawColor.Normal; // default by machinefigure;
                        if ((rec.Color > 0) && (rec.Color <= 255)) 
                        {
                            if (Colors.Table[rec.Color] != System.Drawing.Color.Transparent) theDrawColor = Colors.Table[rec.Color];
                        }
                        else if ((fig.Color > 0) && (fig.Color <= 255))
                        {
                            if (Colors.Table[fig.Color] != System.Drawing.Color.Transparent) theDrawColor = Colors.Table[fig.Color];
                        }
                    }

                    if (fillColor == null)
                    {
                        DrawLine(rec.Start.X, rec.Start.Y, rec.End.X, rec.End.Y, theDrawColor, (DrawLib2.etDrawStyle)rec.LineType);
                    }
                    else
                    {
                        AddLine(rec.Start.X, rec.Start.Y, rec.End.X, rec.End.Y);
                        showFill = true;
                        if ((rec.Color > 0) && (rec.Color <= 255))
                        {
                            LineC r = new LineC().From(rec);
                            r.color = theDrawColor;
                            fills.Add(r);
                        }
                    }
                }
                if (ent is DXFConversion.Entities.Arc)
                {
                    DXFConversion.Entities.Arc rec = ent as DXFConversion.Entities.Arc;

                    Color theDrawColor = drawColor.Selected;
                    // The fill colour for full circles follows the same selected/normal choice,
                    // taken from fillColor when it is given and otherwise from the draw colour.
                    Color theFillColor = (fillColor == null ? drawColor.Selected : fillColor.Selected);
                    if ((!fig.Selected) && (!rec.Selected))
                    {
                        theDrawColor = drawColor.Normal;
                        theFillColor = (fillColor == null ? drawColor.Normal : fillColor.Normal);
                        if ((rec.Color > 0) && (rec.Color <= 255))
                        {
                            if (Colors.Table[rec.Color] != System.Drawing.Color.Transparent) theDrawColor = Colors.Table[rec.Color];
                        }
                        else if ((fig.Color > 0) && (fig.Color <= 255))
                        {
                            if (Colors.Table[fig.Color] != System.Drawing.Color.Transparent) theDrawColor = Colors.Table[fig.Color];
                        }
                    }

                    if (rec.Circle)
                    {
                        if (rec.Center != null)
                        {
                            if (fillColor == null)
                                DrawCircle(rec.Center.X, rec.Center.Y, rec.Radius, theDrawColor, (DrawLib2.etDrawStyle)rec.LineType);
                            else DrawCircle(rec.Center.X, rec.Center.Y, rec.Radius, theDrawColor, theFillColor, (DrawLib2.etDrawStyle)rec.LineType);
                        }
                    }
                    else
                    {
                        if (rec.Center != null)
                        {
                            if (fillColor == null)
                            {
                                DrawArc(rec.Center.X, rec.Center.Y, rec.Radius, rec.StartAngle, rec.EndAngle, rec.ClockWise, theDrawColor, (DrawLib2.etDrawStyle)rec.LineType);
                            }
                            else
                            {
                                AddArc(rec.Center.X, rec.Center.Y, rec.Radius, rec.StartAngle, rec.EndAngle, rec.ClockWise);
                                showFill = true;
                                if ((rec.Color >= 0) && (rec.Color <= 255))
                                {
                                    ArcC r = new ArcC().From(rec);
                                    r.color = theDrawColor;
                                    fills.Add(r);
                                }
                            }
                        }
                    }

                }
            }
            // showFill is true only if a line or an open arc was added, and that only happens when
            // fillColor is not null, so reading fillColor here is covered. The outline uses the
            // figure's selection state only.
            if (showFill) draw.Update(fig.Selected ? drawColor.Selected : drawColor.Normal, fig.Selected ? fillColor.Selected : fillColor.Normal);
            // Strokes the coloured lines and arcs collected above over the filled area, in their
            // original order.
            foreach (object o in fills)
            {
                if (o is LineC)
                {
                    LineC oline = o as LineC;
                    DrawLine(oline.Start.X, oline.Start.Y, oline.End.X, oline.End.Y, oline.color, (DrawLib2.etDrawStyle)oline.LineType);
                }
                if (o is ArcC)
                {
                    ArcC oline = o as ArcC;
                    DrawArc(oline.Center.X, oline.Center.Y, oline.Radius, oline.StartAngle, oline.EndAngle, oline.ClockWise, oline.color, (DrawLib2.etDrawStyle)oline.LineType);
                }
            }
        }
        #endregion

        #region snapping
        /// <summary>
        /// The best snap candidate from the latest mouse move. MouseDown reports it through OnSnap
        /// and then ends snapping. FigInfo and Entity stay null for intersections.
        /// </summary>
        private class SnapInfoClass
        {
            public void Clear()
            {
                Point = null;
                FigInfo = null;
                Entity = null;
            }
            public DXFConversion.Entities.Point Point = null;
            public StandardFigureInformation FigInfo = null;
            public EntityBase Entity = null;
        }
        private SnapInfoClass SnapInfo = new SnapInfoClass();


        #endregion

        bool PanActive = false;

        /// <summary>
        /// MouseDownX/Y of -1 means no drag is in progress. MouseMove treats a value of 0 or more
        /// as an active drag for pan, measure and selection. _lastX/_lastY are reset to -1 on every
        /// mouse up.
        /// </summary>
        int MouseDownX = -1;
		int MouseDownY = -1;
		int _lastX = -1;
		int _lastY = -1;
        private MouseButtons _mouseButton = MouseButtons.None;

        /// <summary>
        /// Pixel to world conversion, with the pan offset removed. The coordinate label is updated
        /// before the null check, so it changes even when no handler is assigned.
        /// </summary>
        private void RaiseMouseCoordinatesChangedEvent(MouseEventArgs e)
        {
            double x = draw.CodeX(e.X) - DrawOffsetX;
            double y = draw.CodeY(e.Y) - DrawOffsetY;
            lbl_coo.Text = Keyboard.Public.Classes.UnitConversions.SetDistance(x.ToString()) + ", " + Keyboard.Public.Classes.UnitConversions.SetDistance(y.ToString());
            if (MouseCoordinatesChanged == null) return;
            MouseCoordinatesChanged(_mouseButton, x, y);
        }

        private void pictWindow_MouseDown(object sender, MouseEventArgs e)
        {
            // A drag start is recorded only for the button that PanMode selects, so measure and
            // selection drags need that same button. The first selection corner below is stored
            // for any button.
            if ((PanMode == ET_PanMode.LeftMouseButton && e.Button == MouseButtons.Left) || (PanMode == ET_PanMode.RightMouseButton && e.Button == MouseButtons.Right))
            {
                MouseDownX = e.X;
                MouseDownY = e.Y;
            }
            _mouseButton = e.Button;
            RaiseMouseCoordinatesChangedEvent(e);

            if (OnMouseDown != null) OnMouseDown(e);

            _selectionX1 = draw.CodeX(e.X) - DrawOffsetX;
            _selectionY1 = draw.CodeY(e.Y) - DrawOffsetY;
            if (Selection)
            {
                SelectionWindow.Visible = false;
                SelectionWindow.Location = new System.Drawing.Point(e.X, e.Y);
                SelectionWindow.Size = new System.Drawing.Size(5, 5);
                SelectionWindow.Visible = true;
                CheckShapeContainer();
            }            
            
            // A press commits the snap. Point mode uses the pressed spot itself; the other modes
            // use the candidate found by the last mouse move. Snapping is then switched off and
            // the markers are hidden.
            if (_snapTo != ET_SnapTo.Nothing)
            {
                if (_snapTo == ET_SnapTo.Point) SnapInfo.Point = new DXFConversion.Entities.Point(_selectionX1, _selectionY1);
                if (SnapInfo.Point != null) OnSnap?.Invoke(SnapInfo.Point.X, SnapInfo.Point.Y, SnapInfo.FigInfo, SnapInfo.Entity);
                _snapTo = ET_SnapTo.Nothing;
                line_Snap.Visible = false;
                circle_Snap.Visible = false;
                CheckShapeContainer();
                // Running the mouse-up logic at once clears MouseDownX, so the snapping press does
                // not also start a pan drag on the next move.
                pictWindow_MouseUp(sender, e);
            }
        }

        /// <summary>
        /// Ends any drag and hides the measure and selection overlays. In selection mode the
        /// corners are sorted so that X1 &lt;= X2 and Y1 &lt;= Y2: pressing at (50,10) and
        /// releasing at (20,40) reports (20,10,50,40).
        /// </summary>
        private void pictWindow_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDownX = -1;
            MouseDownY = -1;

            _lastX = -1;
            _lastY = -1;

            _mouseButton = MouseButtons.None;
            lbl_measure.Visible = false;
            lineMeasure.Visible = false;
            CheckShapeContainer();
            RaiseMouseCoordinatesChangedEvent(e);
            if (OnMouseUp != null) OnMouseUp(e);
            
            SelectionWindow.Visible = false;
            CheckShapeContainer();
            _selectionX2 = draw.CodeX(e.X) - DrawOffsetX;
            _selectionY2 = draw.CodeY(e.Y) - DrawOffsetY;
            if (Selection)
            {
                if (_selectionX2 < _selectionX1) CommonToolsLibrary.MyMath.Swap<double>(ref _selectionX1, ref _selectionX2);
                if (_selectionY2 < _selectionY1) CommonToolsLibrary.MyMath.Swap<double>(ref _selectionY1, ref _selectionY2);
                SelectionChanged?.Invoke(_selectionX1, _selectionY1, _selectionX2, _selectionY2);
            }
        }


        /// <summary>
        /// The pointer position is recorded first for the wheel zoom. Then the move either
        /// continues a drag (pan, measure, selection) or, with no button held, searches for a snap
        /// point.
        /// </summary>
        private void pictWindow_MouseMove(object sender, MouseEventArgs e)
        {
            MousePointerX = e.X;
            MousePointerY = e.Y;

            if (draw == null) return;
            if ((_lastX >= 0) && ( _lastY >= 0))
            {
                if ((_lastX == e.X) && (_lastY == e.Y)) return;
                _lastX = e.X;
                _lastY = e.Y;
            }
            RaiseMouseCoordinatesChangedEvent(e);
            if (MouseDownX >= 0)
            {
                if (Pan)
                {
                    // The pixel delta is divided by Factor to get world units, so dragging 40 px
                    // right at Factor 4 pans by 10. The Y delta is negated, matching the flip
                    // between pixel rows and world Y. Resetting MouseDownX/Y makes every move add
                    // only its own delta.
                    double offset_X = (e.X - MouseDownX) / draw.Factor;
                    double offset_Y = -(e.Y - MouseDownY) / draw.Factor;
                    DrawOffsetX += offset_X;
                    DrawOffsetY += offset_Y;
                    MouseDownX = e.X;
                    MouseDownY = e.Y;
                    internRefreshDrawing();
                    
                }
                if (Measure)
                {
                    // Both ends are decoded without removing the pan offset; the offset cancels
                    // out in a difference, so the length is unaffected. The number of decimals is
                    // MyMath.GetAccuracy(length) plus two.
                    double length = CommonToolsLibrary.MyMath.Distance2ptn(draw.CodeX(MouseDownX), draw.CodeY(MouseDownY), draw.CodeX(e.X), draw.CodeY(e.Y));
                    if (NewLengthMeasured != null) NewLengthMeasured(length);
                    lbl_measure.Text = "L=" + length.ToString(String.Format("F{0}", CommonToolsLibrary.MyMath.GetAccuracy(length) + 2)) ;
                    lbl_measure.Visible = true;

                    // keep the measurement label inside the picture
                    int offset = 2;
                    int X = e.X;
                    if (X < offset) X = offset;
                    if (X > pictWindow.Width - lbl_measure.Width - offset) X = pictWindow.Width - lbl_measure.Width - offset;
                    int Y = e.Y - lbl_measure.Height;
                    if (Y < offset) Y = offset;
                    if (Y > pictWindow.Height - lbl_measure.Height - offset) Y = pictWindow.Height - lbl_measure.Height - offset;
                    lbl_measure.Left = X;
                    lbl_measure.Top = Y;

                    lineMeasure.X1 = MouseDownX;
                    lineMeasure.Y1 = MouseDownY;
                    lineMeasure.X2 = e.X;
                    lineMeasure.Y2 = e.Y;
                    lineMeasure.Visible = true;
                    CheckShapeContainer();
                }
                else
                {
                    lbl_measure.Visible = false;
                    lineMeasure.Visible = false;
                    CheckShapeContainer();
                }
                
                if (Selection)
                {
                    if (MouseDownX >= 0)
                    {
                        // When dragging left or up, the rectangle's corner moves to the pointer
                        // and its size becomes the negative delta. When dragging right or down, it
                        // grows from the original corner.
                        int W = e.X - MouseDownX;
                        int H = e.Y - MouseDownY;
                        if (W < 0)
                        {
                            SelectionWindow.Left = e.X;
                            SelectionWindow.Width = -W;
                        }
                        else if (e.X > SelectionWindow.Location.X) SelectionWindow.Width = W;
                        if (H < 0)
                        {
                            SelectionWindow.Top = e.Y;
                            SelectionWindow.Height = -H;
                        }
                        else if (e.Y > SelectionWindow.Location.Y) SelectionWindow.Height = H;
                    }
                }
            }
            else
            {
                if (_snapTo != ET_SnapTo.Nothing)
                {
                    // maxdistance holds the best distance found so far, so each case keeps only
                    // the nearest candidate. SnapInfo is cleared first, so a search without any
                    // match hides the markers.
                    double maxdistance = double.PositiveInfinity;
                    DXFConversion.Entities.Point orgpos = new DXFConversion.Entities.Point(draw.CodeX(e.X) - DrawOffsetX, draw.CodeY(e.Y) - DrawOffsetY);
                    SnapInfo.Clear();
                    switch (_snapTo)
                    {
                        case ET_SnapTo.EndOf:
                            // Every entity is cast to EntityStartStopInterface, and both its start
                            // and its end are tested. Each entity in the figures must implement
                            // that interface for this mode.
                            foreach (StandardFigureInformation info in FigureInformation)
                            {
                                if (info.Figure == null) continue;
                                foreach (Entities.Interfaces.EntityStartStopInterface ent in info.Figure?.Entities)
                                {
                                    // check start point
                                    double distance = orgpos.DistanceTo(ent.Start);
                                    if (distance < maxdistance)
                                    {
                                        SnapInfo.FigInfo = info;
                                        SnapInfo.Entity = (EntityBase)ent;
                                        SnapInfo.Point = ent.Start;
                                        maxdistance = distance;
                                    }
                                    distance = orgpos.DistanceTo(ent.End);
                                    if (distance < maxdistance)
                                    {
                                        SnapInfo.FigInfo = info;
                                        SnapInfo.Entity = (EntityBase)ent;
                                        SnapInfo.Point = ent.End;
                                        maxdistance = distance;
                                    }
                                }
                            }
                            break;
                        case ET_SnapTo.MiddleOf:
                            foreach (StandardFigureInformation info in FigureInformation)
                            {
                                if (info.Figure == null) continue;
                                foreach (EntityBase ent in info.Figure?.Entities)
                                {
                                    // Splitting at half the length makes the end of the first
                                    // piece the midpoint: a line from (0,0) to (10,0) splits at 5
                                    // and yields (5,0).
                                    double l = ent.Length();
                                    List<EntityBase> ents = ent.Split(l / 2);
                                    Entities.Point point = ((Entities.Interfaces.EntityStartStopInterface)ents.First()).End;
                                    double distance = orgpos.DistanceTo(point);

                                    if (distance < maxdistance)
                                    {
                                        SnapInfo.FigInfo = info;
                                        SnapInfo.Entity = ent;
                                        SnapInfo.Point = point;
                                        maxdistance = distance;
                                    }
                                }
                            }
                            break;

                        case ET_SnapTo.Intersection:
                            {
                                // The search square is 25 pixels converted to drawing units,
                                // on each side of the pointer.
                                double radius = 25 / Factor;
                                double x1 = orgpos.X - radius;
                                double y1 = orgpos.Y - radius;
                                double x2 = orgpos.X + radius;
                                double y2 = orgpos.Y + radius;
                                    
                                // Only entities that touch the search square are paired, which
                                // keeps the pairwise test, quadratic in their number, small. Each
                                // pair is tested once, and only intersection points inside the
                                // square are candidates.
                                EntityBase[] ents = FigureInformation.Where(x => x.Figure != null).SelectMany(x => x.Figure.Entities.Where(y => y.InRange(x1, y1, x2, y2)))
                                            .ToArray();
                                for (int j1 = 0;j1 < ents.Count();j1++)
                                {
                                    for (int j2 = j1 + 1;j2 < ents.Count(); j2++)
                                    {
                                        EntityBase e1 = ents[j1];
                                        EntityBase e2 = ents[j2];
                                        List <Entities.Point> pts = e1.Intersection(e2);
                                        foreach (Entities.Point pt in pts)
                                        {
                                            if (pt.InRange(x1, y1, x2, y2))
                                            {
                                                double distance = orgpos.DistanceTo(pt);
                                                if (distance < maxdistance)
                                                {
                                                    // An intersection belongs to two entities, so no
                                                    // single figure or entity is reported with it.
                                                    SnapInfo.FigInfo = null;
                                                    SnapInfo.Entity = null;
                                                    SnapInfo.Point = pt;
                                                    maxdistance = distance;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            break;
                        case ET_SnapTo.Center:
                            foreach (StandardFigureInformation info in FigureInformation)
                            {
                                if (info.Figure != null)
                                {
                                    
                                    foreach(EntityBase ent in info.Figure.Entities.Where(x => x is Entities.Arc))
                                    {
                                        // center
                                        double distance = ent.DistanceTo(orgpos);
                                        if (distance < maxdistance)
                                        {
                                            SnapInfo.Point = (ent as Entities.Arc).Center;
                                            SnapInfo.FigInfo = info;
                                            SnapInfo.Entity = ent;
                                            maxdistance = distance;
                                        }

                                    }
                                }
                            }
                            break;
                    }
                    if (SnapInfo.Point != null)
                    {
                        // The marker line runs from the snap point, converted to pixels with the
                        // pan offset added back, to the pointer, and a 10-pixel circle is centred
                        // on the snap point.
                        line_Snap.X1 = (int)(draw.TranslateX(SnapInfo.Point.X + DrawOffsetX));
                        line_Snap.Y1 = (int)(draw.TranslateY(SnapInfo.Point.Y + DrawOffsetY));
                        line_Snap.X2 = e.X;
                        line_Snap.Y2 = e.Y;
                        line_Snap.Visible = true;
                        circle_Snap.Left = line_Snap.X1 - circle_Snap.Width/2;
                        circle_Snap.Top = line_Snap.Y1 - circle_Snap.Height/2;
                        circle_Snap.Width = 10;
                        circle_Snap.Height = 10;
                        circle_Snap.Visible = true;
                        CheckShapeContainer();
                        // Shown explicitly after CheckShapeContainer, so the snap markers are
                        // visible even if that method's visibility test lags behind.
                        DrawWindowShapeContainer.Visible = true;
                    }
                    else
                    {
                        line_Snap.Visible = false;
                        circle_Snap.Visible = false;
                        CheckShapeContainer();
                    }
                }
                else
                {
                    line_Snap.Visible = false;
                    circle_Snap.Visible = false;
                    CheckShapeContainer();
                }
            }
            if (OnMouseMove != null) OnMouseMove(e);
        }
        private void pictWindow_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks are not passed to OnMouseClick while PanActive is true.
            if (PanActive) return;
            OnMouseClick?.Invoke(e);
        }

        /// <summary>
        /// Per dimension: the computed copy of the dimension, its style, the laid-out text, the
        /// anchor of the dimension line, and the arc radius used by AtAngle dimensions.
        /// </summary>
        class DimensionInfo
        {
            public StandardDimensionInformation dimInfo;
            public DimensionStyle dimStyle;
            public StandardTextInformation textInfo;
            public DXFConversion.Entities.Point dimensionLinePoint;
            public double radius;
        }


        /// <summary>
        /// _dimensionInfo holds the text layout from getDimensionInformation. _dimensionInformation
        /// holds the arrows and help lines that getDimensionFigureInformation rebuilds for the
        /// current Factor.
        /// </summary>
        List<IStandardFigureInformation> _dimensionInformation = null;
        List<DimensionInfo> _dimensionInfo = null;

        /// <summary>
        /// Cached extents of all figures for one layout pass. It is reset at the start of
        /// getDimensionInformation and built on first use by any dimension that does not name its
        /// own figure.
        /// </summary>
        Maxima _maxima = null;

        /// <summary>
        /// First pass: each dimension is cloned, so the caller's DimensionInformation is never
        /// changed, and its points and default text are computed per type. Second pass: the text
        /// layout for each surviving clone. When dimensions are hidden or there are none, both
        /// lists stay empty.
        /// </summary>
        private void getDimensionInformation()
        {
            _dimensionInformation = new List<IStandardFigureInformation>();
            _dimensionInfo = new List<DimensionInfo>();
            
            
            if (!ShowDimensions) return;
            if (DimensionInformation == null) return;
            _maxima = null;

            List<StandardDimensionInformation> infos = new List<StandardDimensionInformation>();
            // let all positions, offsets, lengts and texts be calculated
            foreach (StandardDimensionInformation info in DimensionInformation)
            {
                StandardDimensionInformation calcInfo = null;
                Maxima m = _maxima;

                switch (info.Type)
                {
                    // P1 and P2 come from the Maxima at minimum and maximum X, using info.Figure
                    // when given and the shared cache of all figures otherwise. The default text
                    // is the X span: a figure from x=10 to x=60 gets the text for 50.
                    case ET_DimensionType.Width:
                        // maximums
                        if (info.Figure != null) 
                        {
                            m = new Maxima(info.Figure);
                        }
                        else if (_maxima == null)
                        {
                            _maxima = new Maxima(FigureInformation);
                            m = _maxima;
                        }

                        calcInfo = info.Clone();
                        bool abofig = (info.TextPosition.Type == ET_DimensionPositionType.RelativeAboveFigure);
                        if (abofig)
                        {
                            calcInfo.P1 = new DXFConversion.Entities.Point(m.MinimumX, m.MinimumX_MaximumY);
                            calcInfo.P2 = new DXFConversion.Entities.Point(m.MaximumX, m.MaximumX_MaximumY);
                        }
                        else
                        {
                            calcInfo.P1 = new DXFConversion.Entities.Point(m.MinimumX, m.MinimumX_MaximumY);
                            calcInfo.P2 = new DXFConversion.Entities.Point(m.MaximumX, m.MaximumX_MaximumY);
                        }
                        double length = m.MaximumX - m.MinimumX;
                        if (String.IsNullOrEmpty(calcInfo.Text)) calcInfo.Text = Keyboard.Public.Classes.UnitConversions.SetDistance(length.ToString());
                        break;
                    // Height dimensions always use a text angle of 90. RelativeToLeftFigure puts
                    // P1 and P2 at the Y extremes on the left side, and every other placement puts
                    // them on the right side.
                    case ET_DimensionType.Height:
                        // maximums
                        if (info.Figure != null)
                        {
                            m = new Maxima(info.Figure);
                        }
                        else if (_maxima == null)
                        {
                            _maxima = new Maxima(FigureInformation);
                            m = _maxima;
                        }

                        calcInfo = info.Clone();
                        bool torigin = (info.TextPosition.Type == ET_DimensionPositionType.RelativeToLeftFigure);
                        if (torigin)
                        {
                            calcInfo.TextAngle = 90;
                            calcInfo.P1 = new DXFConversion.Entities.Point(m.MinimumY_MinimumX, m.MinimumY);
                            calcInfo.P2 = new DXFConversion.Entities.Point(m.MaximumY_MinimumX, m.MaximumY);
                        }
                        else
                        {
                            calcInfo.TextAngle = 90;
                            calcInfo.P1 = new DXFConversion.Entities.Point(m.MinimumY_MaximumX, m.MinimumY);
                            calcInfo.P2 = new DXFConversion.Entities.Point(m.MaximumY_MaximumX, m.MaximumY);
                        }

                        double width = m.MaximumY - m.MinimumY;
                        if (String.IsNullOrEmpty(calcInfo.Text)) calcInfo.Text = Keyboard.Public.Classes.UnitConversions.SetDistance(width.ToString());
                        break;

                    // GetArcInfo returns the two extreme points along the direction given by
                    // TextAngle. Diameter uses both points; Radius starts at their midpoint and
                    // halves the distance, so points (0,0) and (20,0) give diameter 20, or radius
                    // 10 from (10,0). When GetArcInfo fails, the dimension is dropped.
                    case ET_DimensionType.Radius:
                    case ET_DimensionType.Diameter:
                        Object o = info.Figure;
                        if (o == null) o = FigureInformation;

                        calcInfo = info.Clone();
                        Entities.Point P1, P2;
                        if (!GetArcInfo(o, calcInfo.TextAngle, out P1, out P2))
                        {
                            calcInfo = null;
                            break;
                        }
                        double diameter = P1.DistanceTo(P2);

                        if (info.Type == ET_DimensionType.Radius)
                        {
                            calcInfo.P1 = new Entities.Point((P1.X + P2.X) / 2, (P1.Y + P2.Y) / 2);
                            calcInfo.P2 = P2;
                            diameter /= 2;
                        }
                        else
                        {
                            calcInfo.P1 = P1;
                            calcInfo.P2 = P2;
                        }
                        if (String.IsNullOrEmpty(calcInfo.Text)) calcInfo.Text = Keyboard.Public.Classes.UnitConversions.SetDistance(diameter.ToString());
                        break;

                    case ET_DimensionType.Angle:
                        calcInfo = info.Clone();
                        // The angle between the directions from P0 to P1 and from P0 to P2,
                        // converted to degrees and shown with up to two decimals, such as "90°" or
                        // "45.5°".
                        double angleDiff = CommonToolsLibrary.MyMath.RadToDeg(CommonToolsLibrary.MyMath.GetAngleDiffRad(calcInfo.P0.AngleTo(calcInfo.P1), calcInfo.P0.AngleTo(calcInfo.P2)));
                        if (String.IsNullOrEmpty(calcInfo.Text)) calcInfo.Text = angleDiff.ToString("0.##") + "°";
                        break;
                    case ET_DimensionType.Parallel:
                        calcInfo = info.Clone();
                        // The text follows the P1 to P2 direction, and the value is the straight
                        // distance: (0,0) to (3,4) gives 5 at about 53.13 degrees.
                        calcInfo.TextAngle = CommonToolsLibrary.MyMath.RadToDeg(calcInfo.P1.AngleTo(calcInfo.P2));
                        double distance2pts = calcInfo.P1.DistanceTo(calcInfo.P2);
                        if (String.IsNullOrEmpty(calcInfo.Text)) calcInfo.Text = Keyboard.Public.Classes.UnitConversions.SetDistance(distance2pts.ToString());
                        break;
                    case ET_DimensionType.Horizontal:
                        calcInfo = info.Clone();
                        calcInfo.TextAngle = 0;
                        // Only the X difference counts, as an absolute value, so the order of P1
                        // and P2 does not matter. Vertical does the same with Y at 90 degrees.
                        double w = Math.Abs(calcInfo.P2.X - calcInfo.P1.X);
                        if (String.IsNullOrEmpty(calcInfo.Text)) calcInfo.Text = Keyboard.Public.Classes.UnitConversions.SetDistance(w.ToString());
                        break;
                    case ET_DimensionType.Vertical:
                        calcInfo = info.Clone();
                        calcInfo.TextAngle = 90;
                        double h = Math.Abs(calcInfo.P2.Y - calcInfo.P1.Y);
                        if (String.IsNullOrEmpty(calcInfo.Text)) calcInfo.Text = Keyboard.Public.Classes.UnitConversions.SetDistance(h.ToString());
                        break;


                    default:
                        // Unknown types are kept unchanged, with no computed points or default
                        // text.
                        calcInfo = info.Clone();
                        break;
                }

                if (calcInfo != null) infos.Add(calcInfo);
            }

            // create the dimensioninformation of all generated info
            foreach(StandardDimensionInformation info in infos)
            {
                // A dimension without its own style uses DefaultDimensionStyle, which is never
                // null.
                DimensionStyle infoStyle = DefaultDimensionStyle;
                if (info.Style != null) infoStyle = info.Style;
                // texts
                DimensionInfo dimInfo = getSingleDimensionTextInfo(info, infoStyle);
                if (dimInfo != null) _dimensionInfo.Add(dimInfo);    
            }
        }
        /// <summary>
        /// The text is measured in pixels on the picture's Graphics. Pixel offsets are stored in
        /// the TextPointInformation and converted with Factor later. This method never returns
        /// null.
        /// </summary>
        private DimensionInfo getSingleDimensionTextInfo(StandardDimensionInformation dimInfo, DimensionStyle dimStyle)
        {
            DimensionInfo d = new DimensionInfo();
            d.dimInfo = dimInfo;
            d.dimStyle = dimStyle;

            Graphics g = pictWindow.CreateGraphics();

            SizeF size = g.MeasureString(dimInfo.Text, dimStyle.Font);

            double TextGap = dimStyle.TextGap;
            double DimensionGap = dimStyle.DimensionGap;
            double TextAngle = dimInfo.TextAngle;
            double radius = 0;

            Entities.Point P1 = dimInfo.P1.Clone();
            Entities.Point P2 = dimInfo.P2.Clone();
            Entities.Point TextPositon = null;

            TextPointInformation textInfo = new TextPointInformation();
            switch (dimInfo.TextPosition.Type)
            {
                case ET_DimensionPositionType.Absolute:
                    // The given position plus TextGap upward, with a one-text-height pixel offset.
                    // The same Position object also becomes the dimension-line anchor.
                    TextPositon = dimInfo.TextPosition.Position;
                    textInfo.Position = TextPositon.Clone().Translate(0, TextGap);
                    textInfo.TextPositionOffsetInDpi.Y = size.Height;
                    break;

                case ET_DimensionPositionType.Relative_To_P1:
                    TextPositon = P1.Clone();
                    if (dimInfo.TextPosition.Position != null) TextPositon = TextPositon.Translate(dimInfo.TextPosition.Position.X, dimInfo.TextPosition.Position.Y);
                    textInfo.Position = TextPositon.Clone();
                    break;

                case ET_DimensionPositionType.Relative_To_P2:
                    TextPositon = P2.Clone();
                    if (dimInfo.TextPosition.Position != null) TextPositon = TextPositon.Translate(dimInfo.TextPosition.Position.X, dimInfo.TextPosition.Position.Y);
                    textInfo.Position = TextPositon.Clone();
                    break;

                // Centred between P1 and P2, above the top of all figures (not only info.Figure)
                // by DimensionGap plus RelativeDistance. With top 100, gap 10 and distance 5, the
                // line sits at 115 and the text at 115 plus TextGap. The -width/2 pixel offset
                // centres the text horizontally.
                case ET_DimensionPositionType.RelativeAboveFigure:
                    if (_maxima == null)
                    {
                        _maxima = new Maxima(FigureInformation);
                    }
                    TextPositon = new Entities.Point((P1.X + P2.X) / 2, _maxima.MaximumY + DimensionGap + dimInfo.TextPosition.RelativeDistance);
                    textInfo.Position = TextPositon.Clone().Translate(0, TextGap);
                    textInfo.TextPositionOffsetInDpi.X = -size.Width / 2;
                    textInfo.TextPositionOffsetInDpi.Y = size.Height;

                    break;
                case ET_DimensionPositionType.RelativeBelowFigure:

                    if (_maxima == null)
                    {
                        _maxima = new Maxima(FigureInformation);
                    }
                    // TextGap is subtracted here and added back for the text, so the text sits at
                    // bottom minus gap minus distance and the line sits TextGap lower. Bottom 0,
                    // gap 10, distance 5 and TextGap 2 give the text at -15 and the line at -17;
                    // the pixel offset lowers the line by a further text height.
                    TextPositon = new Entities.Point((P1.X + P2.X) / 2, _maxima.MinimumY - DimensionGap - dimInfo.TextPosition.RelativeDistance - TextGap);
                    // when the textposition is below the figure we should reduce the height of de TextGap
                    textInfo.Position = TextPositon.Clone().Translate(0, TextGap);
                    textInfo.TextPositionOffsetInDpi.X = -size.Width / 2;
                    textInfo.TextPositionOffsetInDpi.Y = size.Height;
                    textInfo.DimensionLinePositionOffsetInDpi.Y = -size.Height;
                    break;

                case ET_DimensionPositionType.RelativeToLeftFigure:

                    if (_maxima == null)
                    {
                        _maxima = new Maxima(FigureInformation);
                    }
                    // Left of all figures at the vertical middle of P1 and P2. Height and width
                    // are swapped in the pixel offsets to suit 90-degree text, and the text moves
                    // TextGap further left than the line.
                    TextPositon = new Entities.Point(_maxima.MinimumX - DimensionGap - dimInfo.TextPosition.RelativeDistance, (P1.Y + P2.Y) / 2);
                    textInfo.Position = TextPositon.Clone().Translate(-TextGap, 0);
                    textInfo.TextPositionOffsetInDpi.X = -size.Height;
                    textInfo.TextPositionOffsetInDpi.Y = -size.Width / 2;

                    break;
                case ET_DimensionPositionType.RelativeToRightFigure:

                    if (_maxima == null)
                    {
                        _maxima = new Maxima(FigureInformation);
                    }
                    // Right of all figures. TextGap is added to the line and then taken off the
                    // text, so the text sits at right edge plus gap plus distance and the line
                    // TextGap beyond it, pushed out by one more text height in pixels.
                    TextPositon = new Entities.Point(_maxima.MaximumX + DimensionGap + dimInfo.TextPosition.RelativeDistance + TextGap, (P1.Y + P2.Y) / 2);
                    textInfo.Position = TextPositon.Clone().Translate(-TextGap, 0);
                    textInfo.TextPositionOffsetInDpi.X = -size.Height;
                    textInfo.TextPositionOffsetInDpi.Y = -size.Width / 2;
                    textInfo.DimensionLinePositionOffsetInDpi.X = size.Height;
                    break;

                case ET_DimensionPositionType.AtAngle:
                    // radius
                    if (DimensionGap > 0.01) radius = DimensionGap;
                    else radius = Math.Min(dimInfo.P0.DistanceTo(dimInfo.P1), dimInfo.P0.DistanceTo(dimInfo.P2)) / 3;
                    // angle
                    double a1 = dimInfo.P0.AngleTo(dimInfo.P1);
                    double a2 = dimInfo.P0.AngleTo(dimInfo.P2);
                    // The text goes along the bisector of the two arm directions, turned further
                    // by size.Height/2/radius, at radius plus TextGap from P0.
                    double rotate = (a1 + a2) / 2 + size.Height / 2d / radius;
                    
                    double mradius = radius + TextGap;
                    textInfo.Position = new Entities.Point(dimInfo.P0.X + mradius * Math.Cos(rotate),
                                                            dimInfo.P0.Y + mradius * Math.Sin(rotate));
                    break;
                default:
                    // Midpoint of P1 and P2, moved sideways by RelativeDistance in a frame aligned
                    // with TextAngle: rotate to that frame, translate in Y, rotate back. TextGap
                    // is applied the same way, and the pixel offset is rotated by TextAngle so the
                    // text stays centred on its line.
                    TextPositon = new Entities.Point((P1.X + P2.X) / 2, (P1.Y + P2.Y) / 2);
                    TextPositon = TextPositon.Rotate(-TextAngle, P1).Translate(0, dimInfo.TextPosition.RelativeDistance).Rotate(TextAngle, P1);
                    textInfo.Position = TextPositon.Clone().Rotate(-TextAngle, P1).Translate(0, TextGap).Rotate(TextAngle, P1);

                    textInfo.TextPositionOffsetInDpi.X = -size.Width / 2;
                    textInfo.TextPositionOffsetInDpi.Y = size.Height;
                    textInfo.TextPositionOffsetInDpi = textInfo.TextPositionOffsetInDpi.Rotate(TextAngle, new Entities.Point(0,0));

                    break;
            }

            // The anchor keeps the position before TextGap, so the dimension line and the text end
            // up TextGap apart.
            d.dimensionLinePoint = TextPositon;
            d.radius = radius;
            d.textInfo = new StandardTextInformation();
            d.textInfo.Point = textInfo;
            d.textInfo.Text = dimInfo.Text;
            d.textInfo.Angle = TextAngle;
            d.textInfo.DrawColor = new StandardFigureInformation_DrawColor(dimStyle.DimensionTextColor, 100);

            return d;
        }

        /// <summary>
        /// Works in a frame where the dimension is horizontal. P2, the text and the anchor are
        /// rotated by -TextAngle about P1, the lines are built level, and the finished figures are
        /// rotated back by TextAngle. Returns one list per dimension, with arrows first and help
        /// lines second.
        /// </summary>
        private List<StandardFigureInformation> getSingleDimensionFigureInfo(DimensionInfo dimensionInfo, double factor)
        {
            List<StandardFigureInformation> figInfos = new List<StandardFigureInformation>();
            double TextAngle = dimensionInfo.textInfo.Angle;
            Entities.Point P1 = dimensionInfo.dimInfo.P1.Clone();
            Entities.Point P2 = dimensionInfo.dimInfo.P2.Clone();
            TextPointInformation textInfo = dimensionInfo.textInfo.Point.Clone();
            double radius = dimensionInfo.radius;
            Entities.Point dimensionLinePoint = dimensionInfo.dimensionLinePoint?.Clone();

            // rotate
            P2 = P2.Rotate(-TextAngle, dimensionInfo.dimInfo.P1);
            textInfo.Position = textInfo.Position.Rotate(-TextAngle, P1);
            textInfo.TextPositionOffsetInDpi = textInfo.TextPositionOffsetInDpi.Rotate(-TextAngle, P1);
            if (dimensionLinePoint != null)
            {
                // The pixel offset of the line is converted with factor, and this step is skipped
                // when factor is 0.001 or less so that a tiny factor does not produce huge
                // offsets.
                if (factor > 0.001)
                {
                    dimensionLinePoint.X += textInfo.DimensionLinePositionOffsetInDpi.X / factor;
                    dimensionLinePoint.Y += textInfo.DimensionLinePositionOffsetInDpi.Y / factor;

                }
                dimensionLinePoint = dimensionLinePoint.Rotate(-TextAngle, P1);
            }

            // standard view
            double size = dimensionInfo.dimStyle.Size; // Across size in mm
            double length = CommonToolsLibrary.MyMath.Distance2ptn(P1.X, P1.Y, P2.X, P2.Y);
            // The arrowhead length is capped at a third of the dimension length, so Size 5 on a
            // length of 9 gives 3. The spread of Size/3 is not capped.
            if (size > length / 3) size = length / 3;           

            if (dimensionInfo.dimInfo.Type != ET_DimensionType.Angle)
            {
                StandardFigureInformation figInfo = new StandardFigureInformation();

                figInfo.Enabled = true;
                figInfo.Name = "ArrowInfo";
                figInfo.Figure = new Entities.Figure();
                // This path reads dimensionLinePoint.Y, so a dimension other than Angle needs a
                // placement type that sets an anchor, meaning any type other than AtAngle.
                figInfo.Figure.Entities.Add(new Entities.Line(P1.X, dimensionLinePoint.Y, P2.X, dimensionLinePoint.Y));
                
                
                // Radius dimensions get an arrowhead only at P2, the point on the arc; the other
                // types get one at each end, both pointing inwards.
                if (dimensionInfo.dimInfo.Type != ET_DimensionType.Radius)
                {
                    figInfo.Figure.Entities.Add(new Entities.Line(P1.X, dimensionLinePoint.Y, P1.X + size, dimensionLinePoint.Y + dimensionInfo.dimStyle.Size / 3));
                    figInfo.Figure.Entities.Add(new Entities.Line(P1.X, dimensionLinePoint.Y, P1.X + size, dimensionLinePoint.Y - dimensionInfo.dimStyle.Size / 3));
                }
                figInfo.Figure.Entities.Add(new Entities.Line(P2.X, dimensionLinePoint.Y, P2.X - size, dimensionLinePoint.Y + dimensionInfo.dimStyle.Size / 3));
                figInfo.Figure.Entities.Add(new Entities.Line(P2.X, dimensionLinePoint.Y, P2.X - size, dimensionLinePoint.Y - dimensionInfo.dimStyle.Size / 3));

                figInfo.Figure = figInfo.Figure.Rotate(TextAngle, P1);

                figInfo.DrawColor = new StandardFigureInformation_DrawColor(dimensionInfo.dimStyle.ArrowLineColor, 100);
                figInfos.Add(figInfo);
                // finish arrowinfo

                if ((dimensionInfo.dimInfo.Type != ET_DimensionType.Radius) && (dimensionInfo.dimInfo.Type != ET_DimensionType.Diameter))
                {
                    // helplines
                    StandardFigureInformation helpInfo = new StandardFigureInformation();
                    helpInfo.Enabled = true;
                    helpInfo.Name = "Help lines";
                    helpInfo.Figure = new Entities.Figure();
                    double TextAngleRad = CommonToolsLibrary.MyMath.GetAngle(dimensionInfo.dimInfo.P1.X, dimensionInfo.dimInfo.P1.Y, dimensionInfo.dimInfo.P2.X, dimensionInfo.dimInfo.P2.Y);
                    DXFConversion.Entities.Point p = dimensionLinePoint.Clone().Rotate(-TextAngleRad, P1);
                    double Y = dimensionInfo.dimStyle.Size; // Helpline 
                    // The overshoot takes the side of the dimension line, so the help lines reach
                    // Size past the line whether it is above or below P1.
                    if (p.Y < P1.Y) Y = -Y;
                    helpInfo.Figure.Entities.Add(new Entities.Line(P1.X, P1.Y, P1.X, dimensionLinePoint.Y + Y));
                    helpInfo.Figure.Entities.Add(new Entities.Line(P2.X, P2.Y, P2.X, dimensionLinePoint.Y + Y));
                    helpInfo.Figure = helpInfo.Figure.Rotate(TextAngle, P1);
                    helpInfo.DrawColor = new StandardFigureInformation_DrawColor(dimensionInfo.dimStyle.HelpLineColor, 100);

                    figInfos.Add(helpInfo);
                    // finish helplines
                }

            }
            else
            {
                StandardFigureInformation figInfo = new StandardFigureInformation();

                figInfo.Enabled = true;
                figInfo.Name = "angleInfo";
                figInfo.Figure = new Entities.Figure();
                // An open arc centred on P0 with the radius from the text pass, running from the
                // direction of P1 to the direction of P2 in degrees.
                Entities.Arc arc = new Entities.Arc(dimensionInfo.dimInfo.P0, radius);
                arc.Circle = false;
                arc.StartAngle = CommonToolsLibrary.MyMath.RadToDeg(dimensionInfo.dimInfo.P0.AngleTo(dimensionInfo.dimInfo.P1));
                arc.EndAngle = CommonToolsLibrary.MyMath.RadToDeg(dimensionInfo.dimInfo.P0.AngleTo(dimensionInfo.dimInfo.P2));
                figInfo.Figure.Entities.Add(arc);
                figInfo.DrawColor = new StandardFigureInformation_DrawColor(dimensionInfo.dimStyle.HelpLineColor, 100);
                figInfos.Add(figInfo);

            }
            return (figInfos);
        }

        /// <summary>
        /// Rotates the object by -angle about the origin, so that the requested direction lies
        /// along X, takes the leftmost and rightmost extreme points from Maxima, and rotates them
        /// back. A line comes back as its own endpoints. Lines, arcs, figures, figure infos and
        /// figure-info lists are handled; any other object gives false with null outputs.
        /// </summary>
        private bool GetArcInfo(object obj, double angle, out Entities.Point P1, out Entities.Point P2)
        {
            Entities.Point orgPos = new Entities.Point(0, 0);

            if (obj is Entities.Line)
            {
                Entities.Line line = obj as Entities.Line;
                line = line.Rotate(-angle, orgPos);
                P1 = line.Start.Clone().Rotate(angle, orgPos);
                P2 = line.End.Clone().Rotate(angle, orgPos);
                return true;
            }
            else if (obj is Entities.Arc)
            {
                Entities.Arc arc = obj as Entities.Arc;
                arc = arc.Rotate(-angle, orgPos);
                Maxima m = new Maxima(arc);
                P1 = new Entities.Point(m.MinimumX, m.MinimumX_MaximumY).Rotate(angle, orgPos);
                P2 = new Entities.Point(m.MaximumX, m.MaximumX_MaximumY).Clone().Rotate(angle, orgPos);
                return true;
            }
            else
            {
                Entities.Figure fig = null;
                if (obj is Entities.Figure) fig = obj as Entities.Figure;
                // An IStandardFigureInformation is cast to the concrete StandardFigureInformation,
                // so other implementations of the interface are read as null here.
                if (obj is IStandardFigureInformation) fig = (obj as StandardFigureInformation).Figure;
                if (fig != null)
                {
                    Entities.Figure calcFig = fig.Rotate(-angle, orgPos);
                    Maxima m = new Maxima(calcFig);
                    P1 = new Entities.Point(m.MinimumX, m.MinimumX_MaximumY).Rotate(angle, orgPos);
                    P2 = new Entities.Point(m.MaximumX, m.MaximumX_MaximumY).Clone().Rotate(angle, orgPos);
                    return true;
                }
                else if (obj is List<IStandardFigureInformation>)
                {
                    List<IStandardFigureInformation> infos = obj as List<IStandardFigureInformation>;
                    List<Entities.Figure> figs = new List<Entities.Figure>();
                    // Every entry in the list must have a non-null Figure, because each figure is
                    // rotated without a check.
                    foreach (IStandardFigureInformation info in infos) figs.Add(info.Figure.Rotate(-angle, orgPos));
                    Maxima m = new Maxima(figs);
                    P1 = new Entities.Point(m.MinimumX, m.MinimumX_MaximumY).Rotate(angle, orgPos);
                    P2 = new Entities.Point(m.MaximumX, m.MaximumX_MaximumY).Clone().Rotate(angle, orgPos);
                    return true;
                }
                else
                {
                    P1 = null;
                    P2 = null;
                    return false;
                }
            }
        }

        /// <summary>
        /// Widens the box by each text's area in world units: the anchor plus its pixel offset
        /// divided by Factor, extended right by width/Factor and down by height/Factor. A 40 by 12
        /// pixel text at Factor 2 covers 20 by 6 units.
        /// </summary>
        private void GetMinMaxTexts(List<DimensionInfo> texts, ref Point Minimum, ref Point Maximum)
        {
            if (Minimum == null) Minimum = new Point(double.PositiveInfinity, double.PositiveInfinity);
            if (Maximum == null) Maximum = new Point(double.NegativeInfinity, double.NegativeInfinity);

            Graphics g = pictWindow.CreateGraphics();
            foreach (DimensionInfo info in texts)
            {
                SizeF size = g.MeasureString(info.textInfo.Text, info.textInfo.Font);
                if (info.textInfo.Point == null) continue;
                DXFConversion.Entities.Point p = info.textInfo.Point.Position.Clone();

                // correct position with the TextPositionOffsetInDpi do it for checking minimum and maximum
                p.X += info.textInfo.Point.TextPositionOffsetInDpi.X / draw.Factor;
                p.Y += info.textInfo.Point.TextPositionOffsetInDpi.Y / draw.Factor;

                Minimum.X = Math.Min(Minimum.X, p.X);
                Minimum.Y = Math.Min(Minimum.Y, p.Y - size.Height / (draw.Factor));
                Maximum.X = Math.Max(Maximum.X, p.X + size.Width / (draw.Factor));
                Maximum.Y = Math.Max(Maximum.Y, p.Y);
            }
        }

        #region Mouse Wheel Events
        /// <summary>
        /// World-to-pixel factor of the last fit, which already includes the Scale ratio. Pixel
        /// sizes are divided by it throughout this class.
        /// </summary>
        public double Factor { get { return draw.Factor; } }

        /// <summary>
        /// The last pointer position seen by MouseMove, used as the zoom centre by the wheel
        /// handler.
        /// </summary>
        int MousePointerX = 0;
        int MousePointerY = 0;

        /// <summary>
        /// Converts the open dxf x,y coordinats to screen pixel coordinates
        /// </summary>
        /// <param name="point">The x,y coordinat of the object</param>
        /// <returns>The x,y pixel position</returns>
        public DXFConversion.UserControls.DrawWindow.Point RealToPixel(DXFConversion.UserControls.DrawWindow.Point point)
        {
            // PixelToReal, like the mouse handlers, decodes first and subtracts the offset
            // afterwards.
            return RealToPixel(point.X, point.Y);
        }

        /// <summary>
        /// Converts the open dxf x,y coordinats to screen pixel coordinates
        /// </summary>
        /// <param name="x">The x coordinat of the object</param>
        /// <param name="y">The y coordinat of the object</param>
        /// <returns>The x,y pixel position</returns>
        public DXFConversion.UserControls.DrawWindow.Point RealToPixel(double x, double y)
        {
            // Adds the pan offset and then transforms, the exact inverse of PixelToReal, so
            // converting a point there and back returns the start value.
            DXFConversion.UserControls.DrawWindow.Point p = new DXFConversion.UserControls.DrawWindow.Point();
            p.X = draw.TranslateX(DrawOffsetX + x);
            p.Y = draw.TranslateY(DrawOffsetY + y);

            return p;
        }

        /// <summary>
        /// Converts the pixel x,y coordinats (drawwindow coordinats) to open dxf coordinates
        /// </summary>
        /// <param name="point">The pixel x,y of the drawwindow object</param>
        /// <returns>The x,y real position</returns>
        public DXFConversion.UserControls.DrawWindow.Point PixelToReal(DXFConversion.UserControls.DrawWindow.Point point)
        {
            // Delegates to the (x, y) overload, which decodes first and subtracts the pan offset
            // afterwards.
            return PixelToReal(point.X, point.Y);
        }

        /// <summary>
        /// Converts the pixel x,y coordinats (drawwindow coordinats) to open dxf coordinates
        /// </summary>
        /// <param name="x">The pixel x of the drawwindow object</param>
        /// <param name="y">The pixel y of the drawwindow object</param>
        /// <returns>The x,y real position</returns>
        public DXFConversion.UserControls.DrawWindow.Point PixelToReal(double x, double y)
        {
            DXFConversion.UserControls.DrawWindow.Point p = new DXFConversion.UserControls.DrawWindow.Point();
            p.X = draw.CodeX(x) - DrawOffsetX;
            p.Y = draw.CodeY(y) - DrawOffsetY;

            return p;
        }

        /// <summary>
        /// Gets the picture box the drawing is shown in
        /// </summary>
        public PictureBox picturebox
        {
            get { return pictWindow; }
        }
        #endregion

        #region Zooming

        /// <summary>
        /// Zooms into the given X,Y position with the given factor
        /// </summary>
        /// <param name="X">x position in mm.</param>
        /// <param name="Y">y position in mm.</param>
        /// <param name="Scale">the new scale value</param>
        /// <param name="Center">Centers the image if true</param>
        public void ZoomTo(double X, double Y, double Scale, bool Center)
        {
            
            // Keeps the world point (X, Y) under the same pixel. It finds that pixel, decodes it
            // with the scale ratio (for example 110/100 = 1.1), and moves the pan offset by the
            // drift. With Center, the offset also shifts the point to the middle of the picture,
            // with Y reversed because pixel rows run downward. The Scale setter at the end
            // schedules the redraw.
            float PixelXPos   = (float)     draw.TranslateX(X + DrawOffsetX);
            float PixelYPos   = (float)     draw.TranslateY(Y + DrawOffsetY);
            double factor  = (double)       Scale / this.Scale;
            double newXPos    = (double)     draw.CodeX(PixelXPos, factor) - DrawOffsetX;
            double newYPos    = (double)     draw.CodeY(PixelYPos, factor) - DrawOffsetY;
            DrawOffsetX += newXPos - X;
            DrawOffsetY += newYPos - Y;
            if (Center)
            {
                DrawOffsetX += (pictWindow.Width / 2 - PixelXPos) / (draw.FactorX * factor);
                DrawOffsetY -= (pictWindow.Height / 2 - PixelYPos) / (draw.FactorY * factor);
            }
            this.Scale = (float) Scale;
        }
        /// <summary>
        /// One step per wheel event whatever the Delta size, clamped so the scale never drops below
        /// one step. With rate 10, Scale 100 becomes 110 or 90, and 10 going down stays at 10.
        /// </summary>
        private void pictWindow_MouseWheel(object sender, MouseEventArgs e)
        {
            float newscale = Scale;
            double x = draw.CodeX(MousePointerX) - DrawOffsetX;
            double y = draw.CodeY(MousePointerY) - DrawOffsetY;
            if (e.Delta > 0) newscale = newscale + _zoomChangeRate;
            else newscale = newscale - _zoomChangeRate;
            if (newscale < _zoomChangeRate) newscale = _zoomChangeRate;

            ZoomTo(x, y, newscale, false);
        }
        #endregion

        #region gestures

        /// <summary>
        /// Turns the gesture into synthetic left-button mouse events, so pan, measure and selection
        /// behave as with a mouse when PanMode is LeftMouseButton. The move is sent last; on End it
        /// follows the mouse up, so it only updates the coordinates and the snapping.
        /// </summary>
        private void pictWindow_OnPan(object sender, PanEventArgs e)
        {
            
            if (e.Begin)
            {
                pictWindow_MouseDown(sender, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 0, e.Location.X, e.Location.Y, 0));
            }
            if (e.End)
            {
                pictWindow_MouseUp(sender, new MouseEventArgs(MouseButtons.Left, 0, e.Location.X, e.Location.Y, 0));
            }
            pictWindow_MouseMove(sender, new MouseEventArgs(MouseButtons.Left, 0, e.Location.X, e.Location.Y, 0));
            // trigger users event if set
            OnMultiTouchPan?.Invoke(e);
        }
        private void pictWindow_OnPressAndTap(object sender, PressAndTapEventArgs e)
        {
            // trigger users event if set
            OnMultiTouchPressAndTap?.Invoke(e);
        }
        /// <summary>
        /// Prevents re-entry while the user's rotate handler runs, so nested rotate events during
        /// it are dropped.
        /// </summary>
        private bool xRotateBusy = false;
        private void pictWindow_OnRotate(object sender, RotateEventArgs e)
        {
            // trigger users event if set
            if (xRotateBusy) return;
            xRotateBusy = true;
            OnMultiTouchRotate?.Invoke(e);
            xRotateBusy = false;
        }
        private void pictWindow_OnTwoFingerTap(object sender, TwoFingerTapEventArgs e)
        {
            // trigger users event if set
            OnMultiTouchTwoFingerTap?.Invoke(e);
        }

        private Int64 prevZoomDistance = -1;
        private bool xZoomBusy = false;
        private bool xprevZoomDistanceAdapted = false;
        /// <summary>
        /// Begin stores the finger distance as the reference. Each update that differs from it by
        /// more than 10 changes Scale by one step. The reference is not moved on the first update
        /// after Begin, but is on later ones: Begin at 100, then 120 steps with the reference still
        /// 100, then 125 steps and the reference becomes 125.
        /// </summary>
        private void pictWindow_OnZoom(object sender, ZoomEventArgs e)
        {
            if (e.End)
            {
                prevZoomDistance = -1;
                xprevZoomDistanceAdapted = true;
                return;
            }
            else if (e.Begin)
            {
                prevZoomDistance = e.Distance;
                xprevZoomDistanceAdapted = true;
                return;
            }
            if (xZoomBusy) return;
            xZoomBusy = true;
            Int64 prevVal = prevZoomDistance;
            if (prevVal > 0)
            {
                Int64 diff = (e.Distance - prevVal);
                Int64 delta = Math.Abs(diff);
                {
                    if (delta > 10)
                    {
                        float NewScale = Scale;

                        if (diff > 0) NewScale += _zoomChangeRate;
                        if (diff < 0) NewScale -= ZoomChangeRate;
                        if (NewScale < ZoomChangeRate) NewScale = ZoomChangeRate;
                        Scale = NewScale;
                        if (!xprevZoomDistanceAdapted) prevZoomDistance = e.Distance;
                    }
                }
            }
            xprevZoomDistanceAdapted = false;

            // trigger users event if set
            OnMultiTouchZoom?.Invoke(e);
            xZoomBusy = false;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Child controls of the window. Their positions and sizes are overwritten by
        /// DrawWindow_Resize, except for the overlay shapes, which are placed by the mouse
        /// handlers.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictWindow;
        private System.Windows.Forms.Label lbl_coo;
        private System.Windows.Forms.Label lbl_measure;
        private CommonToolsLibrary.Winforms.UserControls.UC_Shape Head;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer DrawWindowShapeContainer;
        private Microsoft.VisualBasic.PowerPacks.LineShape line_Snap;
        private Microsoft.VisualBasic.PowerPacks.OvalShape circle_Snap;
        private Microsoft.VisualBasic.PowerPacks.LineShape lineMeasure;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape SelectionWindow;
        private System.Windows.Forms.Label lbl_DemoVersion;

        /// <summary>
        /// Disposes the component container and then the base control; the child controls are
        /// released through the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the children, places the overlay shapes in the shape container, hooks Paint and
        /// Resize, and turns on double buffering. The positions set here are replaced by the
        /// constructor's call to DrawWindow_Resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictWindow = new System.Windows.Forms.PictureBox();
            this.lbl_coo = new System.Windows.Forms.Label();
            this.lbl_measure = new System.Windows.Forms.Label();
            this.DrawWindowShapeContainer = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.lineMeasure = new Microsoft.VisualBasic.PowerPacks.LineShape();
            this.SelectionWindow = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.line_Snap = new Microsoft.VisualBasic.PowerPacks.LineShape();
            this.circle_Snap = new Microsoft.VisualBasic.PowerPacks.OvalShape();
            this.lbl_DemoVersion = new System.Windows.Forms.Label();
            this.Head = new CommonToolsLibrary.Winforms.UserControls.UC_Shape();
            ((System.ComponentModel.ISupportInitialize)(this.pictWindow)).BeginInit();
            this.SuspendLayout();
            // 
            // pictWindow
            // 
            this.pictWindow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictWindow.Location = new System.Drawing.Point(212, 45);
            this.pictWindow.Margin = new System.Windows.Forms.Padding(0);
            this.pictWindow.Name = "pictWindow";
            this.pictWindow.Size = new System.Drawing.Size(432, 186);
            this.pictWindow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictWindow.TabIndex = 2;
            this.pictWindow.TabStop = false;
            this.pictWindow.WaitOnLoad = true;
            this.pictWindow.Paint += new System.Windows.Forms.PaintEventHandler(this.pictWindow_Paint);
            // 
            // lbl_coo
            // 
            this.lbl_coo.Location = new System.Drawing.Point(515, 443);
            this.lbl_coo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_coo.Name = "lbl_coo";
            this.lbl_coo.Size = new System.Drawing.Size(240, 25);
            this.lbl_coo.TabIndex = 65;
            this.lbl_coo.Text = "x,y";
            this.lbl_coo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_measure
            // 
            this.lbl_measure.AutoSize = true;
            this.lbl_measure.Location = new System.Drawing.Point(763, 218);
            this.lbl_measure.Name = "lbl_measure";
            this.lbl_measure.Size = new System.Drawing.Size(47, 13);
            this.lbl_measure.TabIndex = 66;
            this.lbl_measure.Text = "measure";
            this.lbl_measure.Visible = false;
            // 
            // DrawWindowShapeContainer
            // 
            this.DrawWindowShapeContainer.Location = new System.Drawing.Point(0, 0);
            this.DrawWindowShapeContainer.Margin = new System.Windows.Forms.Padding(0);
            this.DrawWindowShapeContainer.Name = "DrawWindowShapeContainer";
            this.DrawWindowShapeContainer.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.lineMeasure,
            this.SelectionWindow,
            this.line_Snap,
            this.circle_Snap});
            this.DrawWindowShapeContainer.Size = new System.Drawing.Size(1037, 526);
            this.DrawWindowShapeContainer.TabIndex = 91;
            this.DrawWindowShapeContainer.TabStop = false;
            // 
            // lineMeasure
            // 
            this.lineMeasure.BorderColor = System.Drawing.Color.DarkGray;
            this.lineMeasure.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.lineMeasure.Name = "lineMeasure";
            this.lineMeasure.Visible = false;
            this.lineMeasure.X1 = 226;
            this.lineMeasure.X2 = 473;
            this.lineMeasure.Y1 = 619;
            this.lineMeasure.Y2 = 801;
            // 
            // SelectionWindow
            // 
            this.SelectionWindow.BorderColor = System.Drawing.Color.DarkGray;
            this.SelectionWindow.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.SelectionWindow.Location = new System.Drawing.Point(858, 290);
            this.SelectionWindow.Name = "SelectionWindow";
            this.SelectionWindow.Size = new System.Drawing.Size(286, 343);
            this.SelectionWindow.Visible = false;
            // 
            // line_Snap
            // 
            this.line_Snap.BorderColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.line_Snap.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.line_Snap.Name = "line_Snap";
            this.line_Snap.Visible = false;
            this.line_Snap.X1 = 42;
            this.line_Snap.X2 = 289;
            this.line_Snap.Y1 = 15;
            this.line_Snap.Y2 = 197;
            // 
            // circle_Snap
            // 
            this.circle_Snap.BorderColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.circle_Snap.Location = new System.Drawing.Point(595, 155);
            this.circle_Snap.Name = "circle_Snap";
            this.circle_Snap.Size = new System.Drawing.Size(107, 102);
            this.circle_Snap.Visible = false;
            // 
            // lbl_DemoVersion
            // 
            this.lbl_DemoVersion.AutoSize = true;
            this.lbl_DemoVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_DemoVersion.ForeColor = System.Drawing.Color.Red;
            this.lbl_DemoVersion.Location = new System.Drawing.Point(823, 77);
            this.lbl_DemoVersion.Name = "lbl_DemoVersion";
            this.lbl_DemoVersion.Size = new System.Drawing.Size(123, 20);
            this.lbl_DemoVersion.TabIndex = 93;
            this.lbl_DemoVersion.Text = "DEMO version";
            this.lbl_DemoVersion.Visible = false;
            // 
            // Head
            // 
            this.Head.BackColor = System.Drawing.Color.Transparent;
            this.Head.BorderColor = System.Drawing.Color.DarkRed;
            this.Head.FillColor = System.Drawing.Color.Red;
            this.Head.LineType = CommonToolsLibrary.Winforms.UserControls.UC_Shape.shapeLineType.solid;
            this.Head.Location = new System.Drawing.Point(419, 417);
            this.Head.Margin = new System.Windows.Forms.Padding(5);
            this.Head.Name = "Head";
            this.Head.ShapeType = CommonToolsLibrary.Winforms.UserControls.UC_Shape.shapeType.ellipse;
            this.Head.Size = new System.Drawing.Size(15, 15);
            this.Head.TabIndex = 87;
            this.Head.Visible = false;
            this.Head.X1 = 0;
            this.Head.X2 = 150;
            this.Head.Y1 = 0;
            this.Head.Y2 = -150;
            // 
            // DrawWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Controls.Add(this.lbl_DemoVersion);
            this.Controls.Add(this.lbl_measure);
            this.Controls.Add(this.lbl_coo);
            this.Controls.Add(this.Head);
            this.Controls.Add(this.DrawWindowShapeContainer);
            this.Controls.Add(this.pictWindow);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "DrawWindow";
            this.Size = new System.Drawing.Size(1037, 526);
            this.Resize += new System.EventHandler(this.DrawWindow_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictWindow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
