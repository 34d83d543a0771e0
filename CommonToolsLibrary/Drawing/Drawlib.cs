/*
 * Maps physical coordinates onto pixel positions of a GDI+ Graphics surface and draws shapes, text
 * and images there. A caller first assigns Graph, then calls GetScale with the physical window.
 * GetScale computes per-axis factors and centering corrections; TranslateX and TranslateY apply
 * them, and CodeX and CodeY invert them. Every draw method passes its physical inputs through
 * these shared fields, so anything drawn before a successful GetScale uses the leftover factors,
 * which are zero on a new instance. Physical Y is flipped against the surface height so that it
 * grows upward, and without a Graphics the translations pass values through unchanged while draw
 * calls do nothing.
 */
using System;
using System.Drawing;
using CommonToolsLibrary;

namespace CommonToolsLibrary.Drawing
{
    /// <summary>
    /// Deze lib herschaalt punten in fysieke coordinaten naar de gevraagde tekencoordinaten.
    /// Eerst wordt het scherm opgevraagt, daarna wordt dit doorgegeven met GetScale()
    /// Vervolgens kunnen punten worden getekend, waarden en strings.
    /// </summary>
    public class DrawLib
    {
        //******************************************
        // Clear()              Wis scherm
        // GetScale()           Geef de schalingsparameters van scherm
        // TranslateX()         Reken fysieke X coordinaat om naar schaal van het scherm
        // TranslateY()         Reken fysieke Y coordinaat om naar schaal van het scherm
        // CodeX()              Reken X coordinaat van scherm om naar fysiek coordinaat
        // CodeY()              Reken Y coordinaat van scherm om naar fysiek coordinaat
        // Circle()             Teken cirkel
        // Arc()                Teken een cirkelboog
        // Line()               Teken lijn
        // Rectangle()          Teken rechthoek
        // Text()               Teken een string
        //******************************************
        #region Constanten
        private const double C_ONBEKEND = -9.99999999E+6;
        /// <summary>
        /// Pixel margin added to the horizontal correction and subtracted from the vertical one;
        /// the 10.0 that GetScale subtracts from width and height equals twice this value.
        /// </summary>
        private const double RANDDIKTE = 5;
        #endregion
        #region Members

        /// <summary>
        /// Lower corner of the physical window stored by GetScale; minX maps to the left edge of
        /// the drawn area and minY to its bottom edge.
        /// </summary>
        private double minX;
        private double minY;
        private double maxX;
        private double maxY;
        /// <summary>
        /// Extra pixel inset, zero by default; the only code that changes it is the shrink loop in
        /// GetScale.
        /// </summary>
        private double offsetX;
        private double offsetY;
        /// <summary>
        /// Pixels per physical unit, computed separately for each axis by GetScale.
        /// </summary>
        private double factorX;
        private double factorY;
        /// <summary>
        /// Pixel shift that centers the scaled window inside the visible clip; it is negative on Y
        /// because Y is flipped.
        /// </summary>
        private double correctionX;
        private double correctionY;
        /// <summary>
        /// Cached clip height used to flip Y; it is refreshed both by the Graph setter and by
        /// GetScale, so a resized surface needs one of them to run again.
        /// </summary>
        private double graphHeight;
        private Graphics _graph;

        #endregion

        public DrawLib()
        {
            // New instances default to equal scaling on both axes.
            this.scalingType = DrawLib.etDrawScalingType.isoTropic;
        }

        #region accessors

        public Graphics Graph
        {
            get
            {
                return _graph;
            }
            set
            {
                _graph = value;
                this.graphHeight = _graph.VisibleClipBounds.Height;
            }
        }
        public etDrawScalingType scalingType { get; set; }

        public double FactorX
        {
            get
            {
                return this.factorX;
            }
        }
        public double FactorY
        {
            get
            {
                return this.factorY;
            }
        }
        /// <summary>
        /// Average of the two axis factors; after isotropic scaling both are equal, so this is
        /// simply that shared factor.
        /// </summary>
        public double Factor
        {
            get
            {
                return (this.factorX + this.factorY) / 2.0;
            }
        }

        #endregion

        #region Translate Methods
        /// <summary>
        /// Gives screen x = correction + offset + (X - minX) * factor. With minX 0, factor 8 and
        /// correction 5, X 100 maps to 805.
        /// </summary>
        public float TranslateX(double X)
        {
            if (_graph == null)
                return (float)X;
            return (float)(this.correctionX + this.offsetX + (X - this.minX) * this.factorX);
        }
        /// <summary>
        /// Inverse of TranslateX, so 805 maps back to (805 - 5) / 8 + 0 = 100; a zero factor
        /// returns the input rather than dividing by zero.
        /// </summary>
        public float CodeX(double X)
        {
            if (_graph == null)
                return (float)X;
            if (factorX != 0.0)
                return (float)((X - correctionX - offsetX) / factorX + minX);
            else
                return (float)X;
        }

        /// <summary>
        /// Subtracts the scaled distance from the surface height, because screen y grows downward.
        /// With height 610, correctionY -105 and factor 8, Y 0 maps to 505 and Y 50 maps to 105.
        /// </summary>
        public float TranslateY(double Y) //tekenscherm - dus in pixels - omrekenen naar dit moet gebruikt worden om op het scherm te krijgen waarvan we de fysieke coordinaten hebben
        {
            if (_graph == null)
                return (float)Y;
            return (float)(this.graphHeight + this.correctionY - this.offsetY - (Y - this.minY) * this.factorY);
        }

        /// <summary>
        /// Inverse of TranslateY: screen 105 gives (610 - 105 - 105) / 8 + 0 = 50.
        /// </summary>
        public float CodeY(double Y) // nu omgekeerd
        {
            if (_graph == null)
                return (float)Y;

            if (factorY != 0.0)
            {
                return (float)((this.graphHeight + this.correctionY - this.offsetY - Y) / factorY + minY);
            }
            else
                return (float)Y;
        }

        /// <summary>
        /// Derives symmetric bounds from the current corrections, so MaxX is always -MinX and MaxY
        /// is always -MinY; for example correctionX 5 gives -5 and 5. It always returns true.
        /// </summary>
        public bool GetPanParameters(out double MinX, out double MinY, out double MaxX, out double MaxY)
        {
            MinX = this.correctionX - 10.0;
            MinY = this.correctionY + 10.0;
            MaxX = -(this.correctionX - 10.0); // idem - min
            MaxY = -(this.correctionY + 10.0); // Idem - min
            return true;
        }
        #endregion

        #region Scale Methods
        public bool GetScale(double scaleMinX, double scaleMinY, double scaleMaxX, double scaleMaxY)
        {
            // Same as the full overload with a ScaleFactor of 1.
            return this.GetScale(scaleMinX, scaleMinY, scaleMaxX, scaleMaxY, 1.0);
        }
        /// <summary>
        /// Returns false without a Graphics, on a zero-width or zero-height window, or when a value
        /// becomes NaN or infinite. On the zero-range path min and max have already been
        /// overwritten while the factors and corrections from the previous call remain.
        /// </summary>
        public bool GetScale(double scaleMinX, double scaleMinY, double scaleMaxX, double scaleMaxY, double ScaleFactor)
        {
            // Bereken de schaling met de hand van de rechthoek en het canvass
            if (_graph == null)
                return false;
            this.graphHeight = _graph.VisibleClipBounds.Height;

            this.minX = scaleMinX;
            this.minY = scaleMinY;
            this.maxX = scaleMaxX;
            this.maxY = scaleMaxY;
            if (MyMath.Equals(maxX - minX, 0.0))
                return false;
            if (MyMath.Equals(maxY - minY, 0.0))
                return false;

            // Fits the range into the width minus the 10-pixel margin and twice the offset, so 810
            // pixels over 0..100 gives factor 8. A reversed range (maxX < minX) makes this
            // negative.
            this.factorX = (this._graph.VisibleClipBounds.Width - 10.0 - Math.Floor(2 * this.offsetX)) / (maxX - minX);
            if (this.factorX <= 0)
            {
                // Runs only while the offset is positive and the factor is exactly zero. Each pass
                // shrinks the offset by 10%, and once the offset drops below 1 both values are
                // pinned to 1, which ends the loop.
                while (this.offsetX > 0 && factorX == 0)
                {
                    this.offsetX = this.offsetX * 0.9;
                    factorX = (this._graph.VisibleClipBounds.Width - 10.0 - Math.Floor(2 * this.offsetX)) / (maxX - minX);
                    if (this.offsetX < 1)
                    {
                        this.offsetX = 1;
                        factorX = 1;
                    }
                }
                // Fallback that drops the margins and uses the full width; a reversed range still
                // produces a negative factor here.
                if (this.factorX <= 0)
                    this.factorX = this._graph.VisibleClipBounds.Width / (this.maxX - this.minX);
            }
            this.factorY = (this._graph.VisibleClipBounds.Height - 10.0 - Math.Floor(2 * this.offsetY)) / (this.maxY - this.minY);
            if (this.factorY <= 0)
            {
                while (this.offsetY > 0 && this.factorY == 0)
                {
                    this.offsetY = this.offsetY * 0.9;
                    this.factorY = (this._graph.VisibleClipBounds.Height - 10.0 - Math.Floor(2 * this.offsetY)) / (this.maxY - this.minY);
                    if (this.offsetY < 1)
                    {
                        this.offsetY = 1;
                        this.factorY = 1;
                    }
                }
                if (this.factorY <= 0)
                    this.factorY = this._graph.VisibleClipBounds.Height / (this.maxY - this.minY);
            }

            // Zorg dat de schaling hetzelfde is
            if (scalingType == etDrawScalingType.isoTropic)
            {
                // Isotropic mode keeps the smaller factor so the whole window fits on both axes.
                // For example, X 8 and Y 12 both become 8, leaving unused space on the Y axis that
                // the corrections later center.
                this.factorX *= ScaleFactor;
                this.factorY *= ScaleFactor;
                if (this.factorY < this.factorX)
                    this.factorX = this.factorY;
                else
                {
                    this.factorY = this.factorX;
                }
            }
            else
            {
                // In anisotropic mode only the X factor is multiplied by ScaleFactor; factorY
                // keeps its fitted value.
                this.factorX *= ScaleFactor;
            }

            // Cleared when any bound or factor is NaN or infinite.
            bool bZonder_incidenten = true;

            if (double.IsNaN(minX) || double.IsInfinity(minX))
            {
                minX = 0;
                bZonder_incidenten = false;
            }
            if (double.IsNaN(minY) || double.IsInfinity(minY))
            {
                minY = 0;
                bZonder_incidenten = false;
            }
            if (double.IsNaN(maxX) || double.IsInfinity(maxX))
            {
                maxX = 0;
                bZonder_incidenten = false;
            }
            if (double.IsNaN(maxY) || double.IsInfinity(maxY))
            {
                maxY = 0;
                bZonder_incidenten = false;
            }
            if (double.IsNaN(factorX) || double.IsInfinity(factorX))
            { // NIEUW!!!
                factorX = 1;
                bZonder_incidenten = false;
            }
            if (double.IsNaN(factorY) || double.IsInfinity(factorY))
            { // NIEUW!!!
                factorY = 1;
                bZonder_incidenten = false;
            }
            // Falls back to a one-pixel-per-unit mapping over the visible clip with no centering,
            // so translated points become offset + X and height - offset - Y. The method still
            // returns false.
            if (bZonder_incidenten == false)
            {
                minX = 0;
                maxX = _graph.VisibleClipBounds.Width;
                minY = 0;
                maxY = _graph.VisibleClipBounds.Height;
                this.factorX = 1.0;
                this.factorY = 1.0;
                this.correctionX = 0.0;
                this.correctionY = 0.0;
                return false;
            }
            // Splits the unused width evenly on both sides and adds the margin. With width 810 and
            // a range of 100 at factor 8: (810 - 10 - 800) / 2 + 5 = 5, so the window spans
            // 5..805.
            this.correctionX = (this._graph.VisibleClipBounds.Width - 10.0 - (this.maxX - this.minX) * this.factorX - Math.Floor(2 * this.offsetX)) / 2.0 + RANDDIKTE;
            // With height 610 and a range of 50 at factor 8: -(610 - 10 - 400) / 2 - 5 = -105,
            // which centers the drawing between y 105 and y 505.
            this.correctionY = -(this._graph.VisibleClipBounds.Height - 10.0 - (this.maxY - this.minY) * this.factorY - Math.Floor(2 * this.offsetY)) / 2.0 - RANDDIKTE;
            return true;
        }
        #endregion

        #region Draw methods

        public void Clear(Color color)
        {
            if (_graph == null)
                return;
            this._graph.Clear(color);
        }

        /// <summary>
        /// The ellipse's bounding box starts at (X - radius, Y + radius) because that physical
        /// point becomes the top-left after the Y flip. Using separate axis factors turns the
        /// circle into an ellipse under anisotropic scaling.
        /// </summary>
        public void Circle(double X, double Y, double radius, Color color)
        {
            if (_graph == null)
                return;
            Pen pen = new Pen(color);
            float width = (float)(2.0 * radius * this.factorX);
            float height = (float)(2.0 * radius * this.factorY); // een ellipse begint bij Translate - de hoek links-boven volgens Windows
            this._graph.DrawEllipse(pen, this.TranslateX(X - radius), this.TranslateY(Y + radius), width, height); //en eindigt rechts-onder (want naar rechtse zijde gaan dan namelijk de x-coordinaten van het tekencanvas toe en naar beneden de y-coordinaten) 
        }

        /// <summary>
        /// Fills first, then draws an outline only when its color differs from the fill, so a
        /// matching outline is not drawn twice.
        /// </summary>
        public void Circle(double X, double Y, double radius, Color color, Color fillColor)
        {
            if (_graph == null)
                return;
            Pen pen = new Pen(color);
            SolidBrush solidBrush = new SolidBrush(fillColor);
            float width = (float)(2.0 * radius * this.factorX);
            float height = (float)(2.0 * radius * this.factorY);
            float xTekenscherm=this.TranslateX(X - radius);
            float yTekenscherm=this.TranslateY(Y + radius);
            this._graph.FillEllipse(solidBrush, xTekenscherm, yTekenscherm, width, height);
            if (color != fillColor)
                this._graph.DrawEllipse(pen, xTekenscherm, yTekenscherm, width, height);
        }

        /// <summary>
        /// Angles are in degrees. Arcs whose radius, pixel width or pixel height is too small to
        /// show are skipped.
        /// </summary>
        public void Arc(double X, double Y, double radius, double startAngle, double endAngle, bool clockWise, Color color)
        {//let op : hoek meegeven in graden
            if (_graph == null)
                return;
            if (radius < 0.001)
                return;
            Pen pen = new Pen(color);
            float width = (float)(2.0 * radius * this.factorX);
            float height = (float)(2.0 * radius * this.factorY);
            if (width < 0.0001)
                return;
            if (height < 0.0001)
                return;
            float xTekenscherm=this.TranslateX(X - radius);
            float yTekenscherm=this.TranslateY(Y + radius);
            float StartAngle = 0;
            float SweepAngle=0;
            // A counterclockwise arc is handed to DrawArc from its end angle instead, so both
            // cases reduce to a start angle plus a sweep from MyMath.GetAngleDiffDegr.
            if (clockWise == true)
            {
                StartAngle = (float)startAngle;
                SweepAngle = (float)(MyMath.GetAngleDiffDegr(endAngle, startAngle));
            }
            else
            {
                StartAngle = (float)endAngle;
                SweepAngle = (float)(MyMath.GetAngleDiffDegr(startAngle, endAngle));
            }
            // GDI+ measures angles clockwise on a Y-down screen, so the start angle is mirrored; a
            // start of 90 becomes 270, which still points upward on screen.
            StartAngle = 360 - StartAngle;
            this._graph.DrawArc(pen, xTekenscherm, yTekenscherm, width, height, StartAngle, SweepAngle);
        }

        public void Line(double X1, double Y1, double X2, double Y2, Color color)
        {
            if (_graph == null)
                return;
            Pen pen = new Pen(color);
            // Both endpoints go through the same translation, so a line is correct under either
            // scaling type.
            this._graph.DrawLine(pen, this.TranslateX(X1), this.TranslateY(Y1), this.TranslateX(X2), this.TranslateY(Y2));
        }

        public void Rectangle(double X1, double Y1, double X2, double Y2, Color color)
        {
            if (_graph == null)
                return;
            Pen pen = new Pen(color);
            float sx1 = this.TranslateX(X1);
            float sy1 = this.TranslateY(Y1);
            float sx2 = this.TranslateX(X2);
            float sy2 = this.TranslateY(Y2);
            // The Y flip reverses corner order, so the corners are swapped to give DrawRectangle a
            // top-left corner and a non-negative size.
            if (sx1 > sx2)
                MyMath.Swap(ref sx1, ref sx2);
            if (sy1 > sy2)
                MyMath.Swap(ref sy1, ref sy2);
            float width = (float)(Math.Abs(sx2 - sx1));
            float height = (float)(Math.Abs(sy2 - sy1));
            this._graph.DrawRectangle(pen, sx1, sy1, width, height);
        }

        public void Rectangle(double X1, double Y1, double X2, double Y2, Color color, Color fillColor)
        {
            if (_graph == null)
                return;
            SolidBrush solidBrush = new SolidBrush(fillColor);
            Pen pen = new Pen(color);
            float sx1 = this.TranslateX(X1);
            float sy1 = this.TranslateY(Y1);
            float sx2 = this.TranslateX(X2);
            float sy2 = this.TranslateY(Y2);
            if (sx1 > sx2)
                MyMath.Swap(ref sx1, ref sx2);
            if (sy1 > sy2)
                MyMath.Swap(ref sy1, ref sy2);
            float width = (float)(Math.Abs(sx2 - sx1));
            float height = (float)(Math.Abs(sy2 - sy1));
            // The fill is drawn before the outline, and the outline is added only when its color
            // differs from the fill.
            this._graph.FillRectangle(solidBrush, sx1, sy1, width, height);
            if (color != fillColor)
                this._graph.DrawRectangle(pen, sx1, sy1, width, height);
        }

        public void Text(double x, double y, string text, Color color)
        {
            // Uses the system default font.
            Text(x, y, text, SystemFonts.DefaultFont, color);
        }

        public void Text(double x, double y, string text, Font font, Color color)
        {
            if (_graph == null)
                return;
            SolidBrush solidBrush = new SolidBrush(color);
            float sx = TranslateX(x);
            float sy = TranslateY(y);
            // DrawString anchors the string's top-left at the translated point, so the text hangs
            // below the physical point.
            _graph.DrawString(text, font, solidBrush, sx, sy);
        }

        public void Image(Image image, double X1, double Y1, double X2, double Y2)
        {
            if (_graph == null)
                return;
            // Corners are truncated to whole pixels and ordered before the entire source image is
            // stretched into the destination rectangle.
            int sx1 = (int)(TranslateX(X1));
            int sy1 = (int)(TranslateY(Y1));
            int sx2 = (int)(TranslateX(X2));
            int sy2 = (int)(TranslateY(Y2));
            if (sx1 > sx2)
                MyMath.Swap(ref sx1, ref sx2);
            if (sy1 > sy2)
                MyMath.Swap(ref sy1, ref sy2);
            this._graph.DrawImage(image,
                new Rectangle(sx1, sy1, sx2 - sx1, sy2 - sy1),
                new Rectangle(0, 0, image.Width, image.Height),
                GraphicsUnit.Pixel);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// isoTropic forces one shared factor on both axes (the smaller one); anisoTropic lets each
        /// axis fill its own extent.
        /// </summary>
        public enum etDrawScalingType
        {
            isoTropic,
            anisoTropic
        }

        #endregion
    }
}
