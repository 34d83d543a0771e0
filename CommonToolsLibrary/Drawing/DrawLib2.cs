/*
 * Maps world coordinates onto a GDI+ Graphics surface and draws lines, rectangles, circles, arcs,
 * text and images there. After Graph is set, GetScale stores the world bounds and computes
 * per-axis pixels-per-unit factors and centring corrections from the visible clip size minus a
 * margin. TranslateX/TranslateY then turn world values into pixels, flipping Y so it grows upward,
 * and CodeX/CodeY invert that mapping. Most drawing methods translate and draw at once, while
 * AddLine/AddArc collect segments in one shared GraphicsPath that Update fills, strokes and then
 * replaces. Without a Graphics, translations return their input unchanged and drawing calls do
 * nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CommonToolsLibrary.Drawing
{
	public class DrawLib2
	{
		private const double C_ONBEKEND=-9.99999999E+6;	//i.v.m. NaN (is Not a Number)
		/// <summary>
		/// Pixel margin kept on each side of the drawing. GetScale subtracts it twice from the
		/// usable width and height, then adds it back once in the centring correction.
		/// </summary>
		private const double RANDDIKTE=5d;							//ruimte om grafiek heen

		#region eigen methodes

		/// <summary>
		/// MINimale X-as
		/// </summary>
		private double minX;
		/// <summary>
		/// MINimale Y-as
		/// </summary>
		private double minY;

		/// <summary>
		/// MAXimale X-as
		/// </summary>
		private double maxX;
		/// <summary>
		/// MAXimale Y-as
		/// </summary>
		private double maxY;


		/// <summary>
		/// offset van x
		/// </summary>
		private double offsetX;
		
		/// <summary>
		/// Offset van y
		/// </summary>
		private double offsetY;

		/// <summary>
		/// FACTOR van X as
		/// </summary>
		private double factorX;

		/// <summary>
		/// FACTOR van Y as
		/// </summary>
		private double factorY;

		/// <summary>
		/// CORRECtie voor de X as
		/// </summary>
		private double correctionX;

		/// <summary>
		/// CORRECtie voor de Y as
		/// </summary>
		private double correctionY;

		/// <summary>
		/// hoogte van het gebied waarop getekend wordt
		/// </summary>
		private double graphHeight;


		/// <summary>
		/// While this is null, every Translate and Code method returns its input unchanged, and the
		/// drawing methods return early.
		/// </summary>
		private Graphics _graph;

		public Graphics Graph
		{
			get { return _graph; }
			set { 
				_graph = value;
				// Caches the clip height, which TranslateY and CodeY flip around. GetScale
				// refreshes it, so it follows a resized surface only after rescaling.
				this.graphHeight = _graph.VisibleClipBounds.Height;
			}
		}


		//maak paden aan
		private GraphicsPath path =new GraphicsPath();



		/// <summary>
		/// zet de standaard tekeninstellingen
		/// </summary>
		public DrawLib2()
		{
			// Default settings: isotropic scaling, solid lines and black.
			this.ScalingType = etDrawScalingType.isoTropic;
			this.DrawStyle=etDrawStyle.Solid;
			this.Color=System.Drawing.Color.Black;
		}



		/// <summary>
		/// geef de X coordinaat door die intern gebruikt wordt
		/// </summary>
		/// <param name="X">float</param>
		/// <returns></returns>
		public float TranslateX(double X)
		{
			if (_graph == null) return (float)X;
			// The world minimum maps to the margin-and-centring correction plus the offset.
			// Example: a clip 210 wide, minX 0, maxX 100 and offsetX 0 give factorX (210-10)/100 =
			// 2 and correctionX 5, so X = 50 maps to 5 + 50*2 = 105.
			return (float)(this.correctionX + this.offsetX + ((X - this.minX) * this.factorX));
		}


			
		/// <summary>
		/// geef de echte X terug die bij de gebruikt aangesproken coordinaat hoort
		/// </summary>
		/// <param name="X">float</param>
		/// <returns></returns>
		public float CodeX(double X)
		{
			if (_graph == null) return (float)X;
			// Exact inverse of TranslateX. A zero factor would make the division meaningless, so
			// the input is then returned as is.
			if (this.factorX != 0)
				return (float)(((X - this.correctionX - this.offsetX) / this.factorX) + this.minX);
			return (float)X;
		}

		/// <summary>
		/// Inverts the mapping as if factorX were multiplied by fx. It recomputes the centring
		/// correction for that zoomed factor with GetScale's formula, where 10 and 5 are twice and
		/// once RANDDIKTE, and it leaves the stored state untouched.
		/// </summary>
		public float CodeX(double X, double fx)
		{
			if (_graph == null) return (float)X;
			if (this.factorX != 0)
			{
				double correctie=(_graph.VisibleClipBounds.Width - 10d - ((maxX - minX) * (factorX*fx)) - Math.Floor(2d * this.offsetX)) / 2d + 5d;
				return (float)(((X - correctie - this.offsetX) / (this.factorX * fx)) + this.minX);
			}
			return (float)X;
		}

		/// <summary>
		/// geef de Y coordinaat die intern gebruikt wordt
		/// </summary>
		/// <param name="Y">float</param>
		/// <returns></returns>
		public float TranslateY(double Y)
		{
			if (_graph == null) return (float)Y;
			// Screen Y grows downward, so the scaled world value is subtracted from the height.
			// Example: a height of 110 with minY 0, maxY 50 and anisotropic scaling gives factorY
			// 2 and correctionY -5, so Y = 0 maps to 105 and Y = 50 maps to 5.
			return (float)((double)(this.graphHeight + this.correctionY  - this.offsetY  - ((Y - this.minY) * this.factorY)));
		}



		/// <summary>
		/// geef de echte Y terug die bij de gebruikt aangesproken coordinaat hoort
		/// </summary>
		/// <param name="Y">float</param>
		/// <returns></returns>
		public float CodeY(double Y)
		{
			if (_graph == null) return (float)Y;
			// Solves TranslateY's formula for Y. A zero factor returns the input unchanged.
			if (this.factorY != 0)
				return (float)(((this.graphHeight + this.correctionY  - this.offsetY  - Y) / this.factorY) + this.minY);
			return (float) Y;
		}

		public float CodeY(double Y,double fy)
		{
			if (_graph == null) return (float)Y;
			if (this.factorY != 0)
			{
				// Same negated centring correction as in GetScale, computed here for the zoomed
				// factor factorY*fy.
				double correctie = -(_graph.VisibleClipBounds.Height - 10d - ((maxY - minY) * (factorY*fy)) - Math.Floor(2d * this.offsetY)) / 2d - 5d;
				return (float)(((this.graphHeight +  correctie - this.offsetY  - Y) / (this.factorY*fy)) + this.minY);
			}
			return (float)Y;
		}


		/// <summary>
		/// Builds a symmetric range from the current corrections alone. MinX is correctionX - 10
		/// and MaxX is its negation, while MinY is correctionY + 10 and MaxY is its negation. It
		/// changes no state and always returns true.
		/// </summary>
		public bool GetPanParameters(out double MinX,out double MinY,out double MaxX,out double MaxY)
		{
				MinX = this.correctionX - 2 * RANDDIKTE;
				MinY = (this.correctionY + 2 * RANDDIKTE);
				MaxX = -(this.correctionX - 2 * RANDDIKTE);
				MaxY = -(this.correctionY + 2 * RANDDIKTE);
				return true;
		}



		/// <summary>
		/// neemt de schaal uit de opgegeven grenzen en berekend factoren voor x en y as
		/// </summary>
		/// <param name="scaleMinX"></param>
		/// <param name="scaleMinY"></param>
		/// <param name="scaleMaxX"></param>
		/// <param name="scaleMaxY"></param>
		/// <returns></returns>
		public bool GetScale(double scaleMinX,double scaleMinY,double scaleMaxX,double scaleMaxY)
		{
			// A ScaleFactor of 1 keeps the factors exactly as the bounds and the clip size give
			// them.
			return GetScale(scaleMinX,scaleMinY,scaleMaxX,scaleMaxY,1);
		}


		/// <summary>
		/// neemt de schaal uit de opgegeven grenzen en berekend factoren voor x en y as
		/// </summary>
		/// <param name="scaleMinX"></param>
		/// <param name="scaleMinY"></param>
		/// <param name="scaleMaxX"></param>
		/// <param name="scaleMaxY"></param>
		/// <param name="ScaleFactor">ScaleFactor</param>
		/// <returns></returns>
		public bool GetScale(double scaleMinX,double scaleMinY,double scaleMaxX,double scaleMaxY,double ScaleFactor)
		{
			// Without a surface no factors can be computed, so the stored scale stays as it was.
			if (_graph == null) return false;
			graphHeight = _graph.VisibleClipBounds.Height;
			minX=scaleMinX;
			minY=scaleMinY;
			maxX=scaleMaxX;
			maxY=scaleMaxY;
			// A tenth of the larger span widens any axis whose span is zero, so the factor
			// divisions below have a non-zero divisor. Example: all data at X = 3, Y = 3 gives ddd
			// 0, hence 10, and both axes become -7..13.
			double ddd=Math.Max(maxX - minX, maxY - minY) / 10d;
			if (MyMath.Equals(ddd,0d)) ddd = 10d;
			if (MyMath.Equals(maxX - minX, 0d))
			{
				minX -= ddd;
				maxX += ddd;
			}
			if (MyMath.Equals(maxY - minY, 0d))
			{
				minY -= ddd;
				maxY += ddd;
			}

			// Usable width is the clip width minus both margins and twice the offset, spread over
			// the world span.
			this.factorX = ((float)_graph.VisibleClipBounds.Width - 2 * RANDDIKTE - Math.Floor(2 * offsetX)) / (maxX - minX);
			// The loop runs only while factorX is exactly zero and offsetX is positive, shrinking
			// the offset by 10% per pass. Below 1 the offset is pinned to 1 and factorX forced to
			// 1, which ends the loop. A factor still zero or negative afterwards falls back to the
			// full width over the span, with no margins.
			if (factorX<=0)
			{
				while (offsetX>0 && factorX==0)
				{
					offsetX*=0.9;
					this.factorX = ((float)_graph.VisibleClipBounds.Width - 2 * RANDDIKTE - Math.Floor(2 * offsetX)) / (maxX - minX);
					if (offsetX<1)
					{
						offsetX=1;
						factorX=1;
					}
				}
				if (factorX<=0) factorX = (float)_graph.VisibleClipBounds.Width / (maxX - minX);
			}

			this.factorY = ((float)_graph.VisibleClipBounds.Height - 2 * RANDDIKTE - Math.Floor(2 * this.offsetY)) / (maxY - minY);
			
			// Same recovery as for X, using the height and offsetY.
			if (factorY<=0)
			{
				while (offsetY>0 && factorY==0)
				{
					offsetY*=0.9;
					this.factorY = ((float)_graph.VisibleClipBounds.Height - 2 * RANDDIKTE - Math.Floor(2 * this.offsetY)) / (maxY - minY);
					if (offsetY<1)
					{
						offsetY=1;
						factorY=1;
					}
				}
				if (factorY<=0) factorY = (float)_graph.VisibleClipBounds.Height / (maxY - minY);
			}

			//zet op isotroop?
			if (this.ScalingType == etDrawScalingType.isoTropic)
			{
				// Both factors are scaled, then the smaller one is taken for both axes, so circles
				// stay round and the whole range still fits. Example: factorX 2 and factorY 4 both
				// become 2. In the anisotropic branch only factorX gets ScaleFactor.
				factorX *= ScaleFactor;
				factorY *= ScaleFactor;
				if (factorY<factorX) 
					factorX=factorY;
				else
					factorY=factorX;
			}
			else
			{
				factorX *= ScaleFactor;
			}
			// Becomes false if any bound or factor came out NaN or infinite. In that case the
			// mapping is reset to plain pixels covering the clip bounds, with factor 1 and no
			// correction, and false is returned.
			bool TEST=true;
			//CHECK OP BULLSHIT
			if (Double.IsNaN(minX) || Double.IsInfinity(minX)) {minX=0;TEST=false;}
			if (Double.IsNaN(minY) || Double.IsInfinity(minY)) {minY=0;TEST=false;}
			if (Double.IsNaN(maxX) || Double.IsInfinity(maxX)) {maxX=0;TEST=false;}
			if (Double.IsNaN(maxY) || Double.IsInfinity(maxY)) {maxY=0;TEST=false;}
			if (Double.IsNaN(factorX) || Double.IsInfinity(factorX)) {factorX=1;TEST=false;}
			if (Double.IsNaN(factorY) || Double.IsInfinity(factorY)) {factorY=1;TEST=false;}
			if (TEST==false)
			{
				minX=0;
				maxX=_graph.VisibleClipBounds.Width;
				minY=0;
				maxY=_graph.VisibleClipBounds.Height;
				factorX=1;
				factorY=1;
				this.correctionX= 0d;
				this.correctionY= 0d;
				return false;
			}
			//bereken de correctie op het het bereik voor de x en y askelen
			this.correctionX = ((float)_graph.VisibleClipBounds.Width - 2 * RANDDIKTE - ((maxX - minX) * factorX) - Math.Floor(2 * this.offsetX)) / 2 + RANDDIKTE;
			// Centres the scaled range in the usable area. correctionX is half the leftover width
			// plus the margin. correctionY is the same quantity negated, because TranslateY adds
			// it to the height. With the examples above this gives 5 and -5.
			this.correctionY = -(_graph.VisibleClipBounds.Height - 2 * RANDDIKTE - ((maxY - minY) * factorY) - Math.Floor(2 * this.offsetY)) / 2 - RANDDIKTE;
			return true;
		}


		#endregion

		#region Drawing attributes

		/// <summary>
		/// isoTropic forces one shared factor in GetScale, while anisoTropic lets each axis fill
		/// its own extent.
		/// </summary>
		public enum etDrawScalingType
		{
			isoTropic,
			anisoTropic
		}

		/// <summary>
		/// Each style becomes a pen dash pattern in SetLineType.
		/// </summary>
		public enum etDrawStyle
		{
			Solid,
			Dash,
			Dot,
			DashDot,
			DashDotDot		
		}

		public Color Color { get; set; }

		public etDrawStyle DrawStyle { get; set; }

		public etDrawScalingType ScalingType { get; set; }

		public double FactorX { get { return this.factorX; } }

		public double FactorY { get { return this.factorY; } }

		/// <summary>
		/// Average of the two axis factors, which equals both of them after isotropic scaling.
		/// </summary>
		public double Factor { get { return (factorX + factorY) / 2; } }
		#endregion

		#region Generieke functies

		/// <summary>
		/// maakt het graph gebied weer leeg
		/// </summary>
		public void Clear(Color color)
		{
			if (_graph == null) return;
			this._graph.Clear(color);
			// Any segments collected by AddLine/AddArc are discarded together with the drawing.
			this.path = new GraphicsPath();
		}


		/// <summary>
		/// A transparent fill means the collected path is only outlined.
		/// </summary>
		public void Update(Color drawColor)
		{
			Update(drawColor,System.Drawing.Color.Transparent,DrawStyle,1);
		}
		public void Update(Color drawColor,Color fillColor)
		{
			Update(drawColor,fillColor,DrawStyle,1);
		}
		public void Update(Color drawColor,Color fillColor,etDrawStyle lineType)
		{
			Update(drawColor,fillColor,lineType,1);
		}
		/// <summary>
		/// Fills first so the outline lands on top. The path is then replaced, so a later Update
		/// does not draw the same segments again.
		/// </summary>
		public void Update(Color drawColor,Color fillColor,etDrawStyle lineType,double width)
		{
			if (this._graph == null) return;
			Pen pen=new System.Drawing.Pen(drawColor);
			SetLineType(pen,lineType,width);
			this._graph.FillPath(new SolidBrush(fillColor),path);
			this._graph.DrawPath(pen,path);
			this.path = new GraphicsPath();
		}

		public void Circle(double X,double Y,double radius)
		{
			Circle(X, Y, radius,this.Color);
		}
		public void Circle(double X,double Y,double radius,Color color)
		{
			Circle(X, Y, radius,color,etDrawStyle.Solid);
		}
		public void Circle(double X,double Y,double radius,Color color, etDrawStyle lineType)
		{
			Circle(X, Y, radius,color,lineType,1);
		}
		/// <summary>
		/// The bounding box starts at world (X-radius, Y+radius), because Y+radius becomes the top
		/// after the flip. Its size uses each axis factor, so with anisotropic scaling the circle
		/// is drawn as an ellipse.
		/// </summary>
		public void Circle(double X,double Y,double radius,Color color, etDrawStyle lineType, double width)
		{
			if (this._graph == null) return;
			Pen pen=new System.Drawing.Pen(color);
			SetLineType(pen,lineType,width);
			float width2=(float)(2 * radius * factorX);
			float height2=(float)(2 * radius * factorY);
			this._graph.DrawEllipse(pen, TranslateX(X-radius), TranslateY(Y + radius), width2, height2);
		}
		public void Circle(double X,double Y,double radius,Color color, Color fillColor)
		{
			Circle(X, Y, radius,color,fillColor,etDrawStyle.Solid);
		}
		public void Circle(double X,double Y,double radius,Color color, Color fillColor,etDrawStyle lineType)
		{
			if (this._graph == null) return;
			Pen pen=new System.Drawing.Pen(color);
			SetLineType(pen,lineType,1);
			SolidBrush brush=new SolidBrush(fillColor);
			float width2=(float)(2 * radius * factorX);
			float height2=(float)(2 * radius * factorY);

			float x=TranslateX(X - radius);
			float y=TranslateY(Y + radius);
			this._graph.FillEllipse(brush,x, y, width2, height2);
			// The outline is skipped when it would have the fill colour anyway.
			if (color!=fillColor)
				this._graph.DrawEllipse(pen, x, y, width2, height2);
		}

		public void Arc(double X, double Y, double radius, double startAngle, double endAngle, bool clockWise, System.Drawing.Color color)
		{
			Arc(X, Y, radius, startAngle, endAngle, clockWise, color,etDrawStyle.Solid,1);
		}

		public void Arc(double X, double Y, double radius, double startAngle, double endAngle, bool clockWise, System.Drawing.Color color,etDrawStyle lineType)
		{

			Arc(X, Y, radius, startAngle, endAngle, clockWise, color,lineType,1);
		}
		public void Arc(double X, double Y, double radius, double startAngle, double endAngle, bool clockWise, System.Drawing.Color color,etDrawStyle lineType,double width)
		{
			internArc(X, Y, radius, startAngle, endAngle, clockWise, color,lineType,width,false);
		}

		public void AddArc(double X, double Y, double radius, double startAngle, double endAngle, bool clockWise)
		{
			// In path mode the pen is never used, so a default colour is passed.
			internArc(X, Y, radius, startAngle, endAngle, clockWise, default(Color),DrawLib2.etDrawStyle.Solid,1,true);
		}

		/// <summary>
		/// Radii under 1e-3 world units, and boxes under 1e-4 pixels in either direction, draw
		/// nothing. For clockwise arcs the start becomes endAngle and the sweep comes from the
		/// swapped angle pair. The sweep is the negated MyMath.GetAngleDiffDegr result, and the
		/// start becomes 360 minus the angle, because GDI+ measures angles clockwise on a Y-down
		/// surface.
		/// </summary>
		private void internArc(double X, double Y, double radius, double startAngle, double endAngle, bool clockWise, System.Drawing.Color color,etDrawStyle lineType,double width,bool AddToPath)
		{
			if(_graph==null) return;
			if (radius<1e-3) return;

			Pen pen=new System.Drawing.Pen(color);
			SetLineType(pen,lineType,width);
			float width2=(float) (2 * radius * factorX);
			float height2=(float) (2 * radius * factorY);
			if (width2 < 1e-4) return;
			if (height2 < 1e-4) return;
			float x=0;
			float y=0;
			if (clockWise)
			{
				x=(float)endAngle;
				y=-(float)MyMath.GetAngleDiffDegr(endAngle,startAngle);
			}
			else
			{
				x=(float)startAngle;
				y=-(float)MyMath.GetAngleDiffDegr(startAngle,endAngle);
			}
			x = (360 - x);
			if (AddToPath)
			{
				path.AddArc(TranslateX(X - radius), TranslateY(Y + radius), width2, height2, x, y);
			}
			else
				_graph.DrawArc(pen, TranslateX(X - radius), TranslateY(Y + radius), width2, height2,x , y);
		}

		public void Line(double X1,double Y1,double X2,double Y2,Color color)
		{
			Line(X1,Y1,X2,Y2,color,DrawLib2.etDrawStyle.Solid,1);
		}
		public void Line(double X1,double Y1,double X2,double Y2,Color color,etDrawStyle lineType)
		{
			Line(X1,Y1,X2,Y2,color,lineType,1);
		}
		public void Line(double X1,double Y1,double X2,double Y2,Color color,etDrawStyle lineType,double width)
		{
			if(_graph==null) return;
			float xx1=TranslateX(X1);
			float yy1=TranslateY(Y1);
			float xx2=TranslateX(X2);
			float yy2=TranslateY(Y2);
			// InRange clips the pixel end points to the clip bounds, and nothing is drawn when the
			// segment lies wholly outside.
			if (InRange(ref xx1,ref yy1,ref xx2,ref yy2))
			{
				Pen pen=new System.Drawing.Pen(color);
				SetLineType(pen,lineType,width);
				_graph.DrawLine(pen, xx1, yy1, xx2, yy2);
			}
		}
		public void AddLine(double X1,double Y1,double X2,double Y2)
		{
			if(_graph==null) return;
			// Path segments are added unclipped.
			path.AddLine(TranslateX(X1),TranslateY(Y1),TranslateX(X2),TranslateY(Y2));
		}
		/// <summary>
		/// Clips in pixel space against ClipBounds and rewrites the end points through the ref
		/// parameters. It sorts the points by x, rejects a segment wholly left or right, and
		/// interpolates the ends onto x = 0 and x = width. It then sorts by y and repeats this for
		/// y = 0 and y = height. Example: (-10,50)-(10,50) with width 100 becomes (0,50)-(10,50).
		/// </summary>
		private bool InRange(ref float x1,ref float y1,ref float x2,ref float y2)
		{
			if (_graph == null) return false;
			float breedte=_graph.ClipBounds.Width;
			float hoogte=_graph.ClipBounds.Height;
			if (x1>=0 && x1<=breedte && y1>=0 && y1<=hoogte)
				if (x2>=0 && x2<=breedte && y2>=0 && y2<=hoogte)
					return true;
			if (x2<x1)
			{
				MyMath.Swap(ref x1,ref x2);
				MyMath.Swap(ref y1,ref y2);
			}
			if (x1<0 && x2<0) 
				return false;
			if (x1>breedte && x2>breedte)
				return false;
			// Slides the left end along the segment to x = 0 by linear interpolation.
			if (x1<0.00001 && x2>-0.00001)
			{
				y1=y1+(0-x1)/(x2-x1)*(y2-y1);
				x1=0;
			}
			if (x1<breedte && x2>breedte)
			{
				y2=y1+(breedte-x1)/(x2-x1)*(y2-y1);
				x2=breedte;
			}
			// Re-sorts by y, because the x clipping may have changed which end is higher.
			if (y2<y1)
			{
				MyMath.Swap(ref x1,ref x2);
				MyMath.Swap(ref y1,ref y2);
			}
			if (y1<0 && y2<0) 
				return false;
			if (y1>hoogte && y2>hoogte)
				return false;
			if (y1<0.00001 && y2>=-0.00001)
			{
				x1=x1+(0-y1)/(y2-y1)*(x2-x1);
				y1=0;
			}
			if (y1<hoogte && y2>hoogte)
			{
				x2=x1+(hoogte-y1)/(y2-y1)*(x2-x1);
				y2=hoogte;
			}
			return true;
		}
		public void Rectangle(double X1,double Y1,double X2,double Y2,Color color)
		{
			Rectangle(X1, Y1, X2, Y2, color,etDrawStyle.Solid,1);
		}
		public void Rectangle(double X1,double Y1,double X2,double Y2,Color color,etDrawStyle lineType)
		{
			Rectangle(X1, Y1, X2, Y2, color,lineType,1);
		}
		public void Rectangle(double X1,double Y1,double X2,double Y2,Color color,etDrawStyle lineType,double width)
		{
			if (_graph == null) return;
			Pen pen=new System.Drawing.Pen(color);
			SetLineType(pen,lineType,width);
			float x1=TranslateX(X1);
			float y1=TranslateY(Y1);
			float x2=TranslateX(X2);
			float y2=TranslateY(Y2);
			// The flip can put the corners in any order, so they are sorted to give a top-left
			// origin and a non-negative size.
			if (x1>x2) MyMath.Swap(ref x1,ref x2);
			if (y1>y2) MyMath.Swap(ref y1,ref y2);
			float breedte=Math.Abs(x2-x1);
			float hoogte=Math.Abs(y2-y1);
			this._graph.DrawRectangle(pen,x1, y1,breedte, hoogte);
		}
		public void Rectangle(double X1,double Y1,double X2,double Y2,Color color,Color fillColor)
		{
			if(_graph==null) return;
			SolidBrush brush=new SolidBrush(fillColor);
			Pen pen=new System.Drawing.Pen(color);
			float x1=TranslateX(X1);
			float y1=TranslateY(Y1);
			float x2=TranslateX(X2);
			float y2=TranslateY(Y2);
			if (x1>x2) MyMath.Swap(ref x1,ref x2);
			if (y1>y2) MyMath.Swap(ref y1,ref y2);
			float width2=Math.Abs(x2-x1);
			float height2=Math.Abs(y2-y1);
			this._graph.FillRectangle(brush,x1, y1,width2, height2);
			// Outline drawn only when it differs from the fill.
			if (color!=fillColor)
				this._graph.DrawRectangle(pen,x1, y1,width2, height2);
		}
		public void Text(double x,double y,string text,Color color)
		{
			Text(x,y,text,SystemFonts.DefaultFont,color,0);
		}

		public void Text(double x,double y,string text,Color color,double angle)
		{
			Text(x,y,text,SystemFonts.DefaultFont,color,angle);
		}

		public void Text(double x,double y,string text,Font font,Color color)
		{
			Text(x,y,text,font,color,0);
		}

		/// <summary>
		/// A null font falls back to the system default. The translated point is the anchor passed
		/// to DrawString.
		/// </summary>
		public void Text(double x,double y,string  text,Font font,Color color,double angle)
		{
			if (_graph == null) return;
			if (font==null) font=SystemFonts.DefaultFont;
			SolidBrush brush=new SolidBrush(color);
			double tx = this.TranslateX(x);
			double ty = this.TranslateY(y);
			// Angles within 0.01 of zero skip the transform work.
			bool doRotation=Math.Abs(angle)>0.01;
			if (doRotation)
			{
				// RotateTransform turns the whole surface by -angle, and the anchor is moved with
				// MyMath.RotatePoint for the same angle in radians. The opposite rotation
				// afterwards restores the transform for later calls.
				_graph.RotateTransform((float)-angle);
				MyMath.RotatePoint(ref tx,ref ty,MyMath.DegToRad(angle));
			}
			this._graph.DrawString(text, font, brush, (float)tx, (float)ty);
			if (doRotation)
			{
				_graph.RotateTransform((float)angle);
			}
		}

		/// <summary>
		/// plaatst een image op het scherm, geschaald tussen twee punten
		/// </summary>
		/// <param name="image">Het te tonen bitmapbestand</param>
		/// <param name="X1">O punt van de schaal in de wereld</param>
		/// <param name="Y1"></param>
		/// <param name="X2">X1,Y1 en X2,Y2 spannen het gebied op tussen de 4 hoekpunten waartussen het plaatje wordt neergezet</param>
		/// <param name="Y2">zie X2.X</param>
		public void Image(System.Drawing.Image image, double X1, double Y1, double X2, double Y2)
		{
			if (_graph == null) return;
			// Corners are truncated to whole pixels and then sorted, so the full source image is
			// stretched into the rectangle between them whatever corner order the caller uses.
			int x1 = (int)this.TranslateX(X1);
			int y1 = (int)this.TranslateY(Y1);
			int x2 = (int)this.TranslateX(X2);
			int y2 = (int)this.TranslateY(Y2);
			if (x1 > x2) MyMath.Swap(ref x1, ref x2);
			if (y1 > y2) MyMath.Swap(ref y1, ref y2);

			//plaats de image in het plaatje
			this._graph.DrawImage(image,new System.Drawing.Rectangle(x1,y1,x2-x1,y2-y1), 
				new System.Drawing.Rectangle(0,0,image.Width,image.Height),GraphicsUnit.Pixel);

		}

		/// <summary>
		/// GDI+ scales dash pattern lengths by the pen width, so wider lines get proportionally
		/// longer dashes and gaps. Any style not listed is drawn solid.
		/// </summary>
		private void SetLineType(Pen pen,etDrawStyle lineType,double width)
		{
			pen.Width=(float)width;
			switch (lineType)
			{
				case etDrawStyle.Dash:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
					pen.DashPattern = new float[]{10,10};
					break;
				case etDrawStyle.Dot:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
					pen.DashPattern = new float[]{2,5};
					break;
				case etDrawStyle.DashDot:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
					pen.DashPattern = new float[]{10,5,2,5};
					break;
				case etDrawStyle.DashDotDot:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
					pen.DashPattern = new float[]{10,5,2,5,2,5};
					break;
				default:
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
					break;
			}
			
		}


		#endregion




	}
}
