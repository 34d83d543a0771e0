using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CommonToolsLibrary.Winforms.UserControls
{
	public class UC_Shape : UserControl
	{
		GraphicsPath graphicsPath;
		private shapeType _shapeType;
		private shapeLineType _LineType = shapeLineType.solid;
		private Color _borderColor;
		private Color _fillColor;
		private int _x1;
		private int _y1;
		private int _x2;
		private int _y2;
		private int _lx1;
		private int _ly1;
		private int _lx2;
		private int _ly2;
		private int ii;
		private SolidBrush myBrush;
		private Pen myPen;
		private bool PaintBusy=false;
		private bool AllowShapeChangedEvent = true;
		private System.ComponentModel.IContainer components = null;

		public UC_Shape()
		{
			InitializeComponent();
			BorderColor = Color.DarkRed;
			FillColor = Color.Red;
			ShapeType = shapeType.rectangle;
			_x1 = Left;
			_x2 = Left + Width;
			_y1 = Top;
			_y2 = Top - Height;
		}

		public enum shapeType
		{
			rectangle,
			ellipse,
			line
		}

		public shapeType ShapeType
		{
			get { return _shapeType; }
			set
			{
				if (value != _shapeType)
				{
					_shapeType = value;
					graphicsPath = new GraphicsPath();
			
					switch (_shapeType)
					{
						case shapeType.line:
							graphicsPath.AddLine(_x1,_y1,_x2,_y2);
							break;
						case shapeType.rectangle:
							graphicsPath.AddRectangle(this.ClientRectangle);
							break;
						case shapeType.ellipse:
							graphicsPath.AddEllipse(this.ClientRectangle);
							break;
					}
					UC_Shape_SizeChanged(null,null);
				}
			} 
		}

		public enum shapeLineType
		{
			solid,
			dashed
		}

		public shapeLineType LineType
		{
			get { return _LineType; }
			set {
				if (_LineType == value) return;
				_LineType = value;
				OnPaint(new PaintEventArgs(this.CreateGraphics(),this.ClientRectangle));
				UC_Shape_SizeChanged(null,null);
			}
		}

		public Color BorderColor
		{
			get { return _borderColor; }
			set
			{
				if (_borderColor == value) return;
				_borderColor = value; 
				UC_Shape_SizeChanged(null,null);
			}
		}
		public Color FillColor
		{
			get { return _fillColor; }
			set
			{
				if (_fillColor == value) return;
				_fillColor = value; 
				UC_Shape_SizeChanged(null,null);
			}
		}


		// create new hidden versions of some existing properties
		public new int Left
		{
			get  { return base.Left; }
			set  {
				if (base.Left == value) return;
				base.Left = value; 
			}
		}
		public new int Top
		{
			get  { return base.Top; }
			set  {
				if (base.Top == value) return;
				base.Top = value; 
			}
		}
		public new int Width
		{
			get  { return base.Width; }
			set {
				if (base.Width == value) return;
				base.Width = value; 
			}
		}
		public new int Height
		{
			get  { return base.Height; }
			set {
				if (base.Height == value) return;
				base.Height = value; 
			}
		}
		public new bool Visible
		{
			get { return base.Visible; }
			set
			{
				base.Visible = value;
				OnPaint(new PaintEventArgs(this.CreateGraphics(),this.ClientRectangle));
			}
		}



		// we'll provide a simpler way to size a line
		public int X1
		{ 
			get { return this._x1; } 
			set {
				if (_x1 == value) return;
				this._x1 = value; 
				UpdateXY(); 
			}
		}
		public int Y1
		{ 
			get { return this._y1; } 
			set {
				if (_y1 == value) return;
				this._y1 = value;
				UpdateXY();
			} 
		}
		public int X2
		{ 
			get { return this._x2; } 
			set {
				if (_x2 == value) return;
				this._x2 = value; 
				UpdateXY(); 
			}
		}
		public int Y2
		{ 
			get { return this._y2; } 
			set {
				if (_y2 == value) return;
				this._y2 = value;
				UpdateXY();
			} 
		}
		private void UpdateXY()
		{
			if (_x1 < _x2)
			{
				Left = _x1;
				Width = _x2 - _x1;
				_lx1 = 0;
				_lx2 = Width;
			}
			else
			{
				Left = _x2;
				Width = _x1 - _x2;
				_lx1 = Width;
				_lx2 = 0;
			}
			if (_y1 < _y2)
			{
				Top = _y1;
				Height = _y2 - _y1;
				_ly1 = 0;
				_ly2 = Height;
			}
			else
			{
				Top = _y2;
				Height = _y1 - _y2;
				_ly1 = Height;
				_ly2 = 0;
			}
		}

		// this avoids hard-coding the width and height of the painting
		// it compensates for paint area offsets
		private Rectangle PaintArea
		{
			get
			{
				Rectangle aa = this.ClientRectangle;
				if (aa.Width > 1) aa.Width -= 1;
				if (aa.Height > 1) aa.Height -= 1;
				return aa;

			}
		} // end of PaintArea

		protected override void OnPaint(PaintEventArgs e)
		{
			if (PaintBusy) return;
				PaintBusy = true;

			Rectangle rc = PaintArea;

			switch (_shapeType)
			{

				case shapeType.line:
					if (myBrush != null) e.Graphics.FillRectangle(myBrush, rc);
					if (myPen != null) e.Graphics.DrawLine(myPen,_lx1,_ly1,_lx2,_ly2 );
					break;
				case shapeType.rectangle:
					if (myBrush != null) e.Graphics.FillRectangle(myBrush, rc);
					if (myPen != null) e.Graphics.DrawRectangle(myPen, rc);
					break;
				case shapeType.ellipse:
					if (myBrush != null) e.Graphics.FillEllipse(myBrush, rc);
					if (myPen != null) e.Graphics.DrawEllipse(myPen, rc);
					break;
			}
			PaintBusy = false;

		}



		private void UC_Shape_SizeChanged(object sender, System.EventArgs e)
		{
			if (!AllowShapeChangedEvent) return;

			graphicsPath = new GraphicsPath();


			switch (_shapeType)
			{
				case shapeType.rectangle:
					graphicsPath.AddRectangle(this.ClientRectangle);
					break;
				case shapeType.ellipse:
					graphicsPath.AddEllipse(this.ClientRectangle);
					break;
				case shapeType.line:
					if (_x1 > _x2)
					{
						_x1 = Width;
						_x2 = 0;
					}
					else
					{
						_x1 = 0;
						_x2 = Width;
					}
					if (_y1 > _y2)
					{
						_y1 = Height;
						_y2 = 0;
					}
					else
					{
						_y1 = 0;
						_y2 = Height;
					}
					_x1 += Left;
					_x2 += Left;
					_y1 += Top;
					_y2 += Top;

					graphicsPath.AddRectangle(this.ClientRectangle);
					UpdateXY();
					break;
			}

			this.Region = new Region(graphicsPath);

			myBrush = new SolidBrush(FillColor);
			myPen = new Pen(BorderColor);

			if (LineType == shapeLineType.dashed)
			{
				float[] dashValues = { 5, 5};
				myPen.DashPattern = dashValues;
			}

			this.Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UC_Shape
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "UC_Shape";
			this.SizeChanged += new System.EventHandler(this.UC_Shape_SizeChanged);
			this.ResumeLayout(false);
		}

		private class internInt
		{
			public int Value;

			public internInt(int value)
			{
				Value = value;
			}
		}

	}
}
