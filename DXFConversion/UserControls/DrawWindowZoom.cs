/*
 * Side bar for a DrawWindow: a vertical track bar is two-way bound to the window's Scale, and
 * three image buttons reset the view and switch pan and measure modes. A pan or measure click
 * flips that mode on the window and reports the mode through OnDrawWindowZoomClicked if it is now
 * on. It then rereads both modes to refresh the button highlights. The buttons are MyPictureBox,
 * which paints its own image and dims it when disabled. DrawWindow must be assigned before any
 * button is clicked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace DXFConversion.UserControls
{
    public partial class DrawWindowZoom : UserControl
    {
        //Notifie the view
        public delegate void delegateOnDrawWindowZoomClicked(string buttonName);

        /// <summary>
        /// Receives "Pan" or "Measure" only when that mode has just been switched on; when it is
        /// null, nobody is notified.
        /// </summary>
        public delegateOnDrawWindowZoomClicked OnDrawWindowZoomClicked;

        #region Constructor

        private DrawWindow drawWindow;
        private bool _showPan = true;
        private bool _showMeasure = true;
        public DrawWindowZoom()
        {
            InitializeComponent();
            var tooltip = new ToolTip
            {
                AutomaticDelay = 1000,
                AutoPopDelay = 3000
            };

            tooltip.SetToolTip(this.pict_Center, "Rescale the full drawing");
            tooltip.SetToolTip(this.pict_Pan, "Move the drawing in the drawing window");
            tooltip.SetToolTip(this.pict_Measure, "Measure a distance in the drawing window");

            // Called directly so the minimum width also applies at construction, not only on later
            // resizes.
            this.DrawWindowZoom_Resize(null, null);
        }

        void DrawWindowZoom_Resize(object sender, EventArgs e)
        {
            // 48 is the designer width, which keeps the 42-pixel buttons fully visible.
            if (this.Width < 48)
                this.Width = 48;
        }

        #endregion Constructor

        /// <summary>
        /// Select the current drawing window to control
        /// </summary>
        public DrawWindow DrawWindow
        {
            get { return drawWindow; }
            set
            {
                // A null assignment is ignored, leaving the previous window and binding in place.
                if (value == null)
                    return;
                // Bindings are cleared on every assignment, so ScaleBar holds one binding.
                ScaleBar.DataBindings.Clear();
                drawWindow = value;
                // With formatting on and OnPropertyChanged, moving the bar writes Scale at once,
                // and Scale changes move the bar.
                ScaleBar.DataBindings.Add(new Binding("Value", drawWindow, "Scale",
                    true, DataSourceUpdateMode.OnPropertyChanged));
                Update_pict_Move();
            }
        }

        public bool ShowPan
        {
            get { return _showPan; }
            set { _showPan = value; pict_Pan.Visible = _showPan; }
        }

        public bool ShowMeasure
        {
            get { return _showMeasure; }
            set { _showMeasure = value; pict_Measure.Visible =_showMeasure; }
        }

        /// <summary>
        /// reset the center and scaling
        /// </summary>
        private void pict_Center_Click(object sender, EventArgs e)
        {
            drawWindow.Reset();
        }

        private void pict_Pan_Click(object sender, EventArgs e)
        {
            // Toggles first, then notifies only when the mode is now on.
            drawWindow.Pan = !drawWindow.Pan;
            if (drawWindow.Pan)
            {
                OnDrawWindowZoomClicked?.Invoke("Pan");
                // Set again after the callback so pan stays on even if a listener changed it.
                drawWindow.Pan = true;
            }
            // Both highlights are reread from the window, since either flag may have changed
            // during the callback.
            Update_pict_Move();
        }

        private void pict_Measure_Click(object sender, EventArgs e)
        {
            drawWindow.Measure = !drawWindow.Measure;
            if (drawWindow.Measure)
            {
                OnDrawWindowZoomClicked?.Invoke("Measure");
                // Reasserted after the callback, as for pan.
                drawWindow.Measure = true;
            }
            Update_pict_Move();
        }   

        private void Update_pict_Move()
        {
            SetPicture(pict_Pan, drawWindow.Pan);
            SetPicture(pict_Measure, drawWindow.Measure);
        }

        private void SetPicture(PictureBox pict, bool state)
        {
            if (state)
            {
                pict.BorderStyle = BorderStyle.Fixed3D;
                pict.BackColor = Color.LightSalmon;
            }
            else
            {
                pict.BorderStyle = BorderStyle.None;
                pict.BackColor = DefaultBackColor;
            }
        }


    }

    
    internal class MyPictureBox : PictureBox
    {
        /// <summary>
        /// Hides the base Enabled with new, so this only applies through a MyPictureBox reference.
        /// Invalidate forces a repaint so the dimming appears at once.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Does all drawing itself without calling the base: it clears the background, then draws
        /// the image through a colour matrix.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {

            ImageAttributes attr = new ImageAttributes();
            ColorMatrix matrix = new ColorMatrix();
            if (Enabled)
            {
                // Matrix33 scales alpha: 1 keeps the image opaque, and 0.2 leaves a disabled image
                // at one fifth opacity.
                matrix.Matrix33 = 1.0f;
            }
            else
            {
                matrix.Matrix33 = 0.2f;
            }

            attr.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
           
            // A transparent back colour is resolved by walking up to the first non-transparent
            // parent, falling back to SystemColors.Control.
            if (this.BackColor != Color.Transparent) pe.Graphics.Clear(this.BackColor);
            else
            {
                var color = SystemColors.Control;
                var p = this.Parent;
                for (; p != null; p = p.Parent)
                {
                    if (p.BackColor != Color.Transparent)
                    {
                        color = p.BackColor;
                        break;
                    }
                }
                pe.Graphics.Clear(color);
            }
            if (this.Image == null) return;
            switch (this.SizeMode)
            {
                case PictureBoxSizeMode.Zoom:
                    {
                        var ratiow = (double)Width / Image.Width;
                        var ratioh = (double) Height / Image.Height;
                        var deltaX = 0;
                        var deltaY = 0;

                        // The smaller ratio makes the image fit both ways, and the image is
                        // centred. For example, an 84×39 image in a 42×39 box gives ratio 0.5,
                        // deltaX 0 and deltaY (39-19.5)/2 = 9, so it is drawn at (0, 9, 42, 21).
                        if (ratioh < ratiow) ratiow = ratioh;
                        deltaX = (int)((Width - Image.Width * ratiow) / 2.0);
                        deltaY = (int)((Height - Image.Height * ratiow) / 2.0);
                        pe.Graphics.DrawImage(Image, new Rectangle(deltaX, deltaY, Width - 2 * deltaX, Height - 2 * deltaY), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attr);
                        
                        break;
                    }
                default:
                    // Other size modes stretch the whole image over the whole control.
                    pe.Graphics.DrawImage(Image, new Rectangle(0, 0, Width, Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attr);
                    break;
            }
        }
    }
}
