/*
 * Composes several drawing layers into one picture box image. AddBoxObject gives each layer a
 * transparent bitmap the size of the control, a DrawLib that draws into it and a position, and
 * returns a 1-based index. Callers use that index to fetch the layer's DrawLib and ObjectPosition,
 * draw, then call Refresh. Refresh rotates and offsets each layer by its position and stacks the
 * layers in list order onto a new bitmap. Resizing the picture box stretches it over the control
 * and redraws.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using System.Collections.Generic;

using CommonToolsLibrary.Drawing;

#endregion

namespace CommonToolsLibrary.Winforms.UserControls
{
    public partial class UC_ObjectBox : UserControl
    {
        /// <summary>
        /// objects to draw in the box
        /// </summary>
        private List<ObjectData> objData = new List<ObjectData>();
        /// <summary>
        /// Set BoxSize before adding objects: AddBoxObject reads this field directly, so the
        /// property's 1000 by 1000 fallback does not reach the scale it passes to DrawLib.
        /// </summary>
        private Size _boxSize;

        #region Constructor
        public UC_ObjectBox()
        {
            InitializeComponent();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Boxsize is the size of the drawing area 
        /// </summary>
        public Size BoxSize 
        {
            get
            {
                // If either dimension is zero or negative, the property reports 1000 by 1000; Size
                // holds ints, so the 0.0001 test amounts to checking for values of 0 or less.
                if (_boxSize.Width < 0.0001 || _boxSize.Height < 0.0001) return new Size(1000,1000);
                return _boxSize;
            }
            set
            {
                _boxSize = value;
            } 
        }
        #endregion
        #region Private fields
        /// <summary>
        /// Setting the picture box bounds inside pictBox_Resize raises Resize again; this flag
        /// makes that nested call return at once.
        /// </summary>
        private bool _resizeBusy = false;
        #endregion

        #region Methods
        public bool ClearBoxObjects()
        {
            objData.Clear();
            return true;
        }
        /// <summary>
        /// Adds new Object to the list and returns the objectindex
        /// </summary>
        /// <param name="objSize"></param>
        /// <returns></returns>
        public int AddBoxObject(Size objSize)
        {
            ObjectData objData = new ObjectData();

            objData.objSize = objSize;

            Size size = new Size(objSize.Width, objSize.Height);

            if (size.Width <= 0.00001) size.Width = _boxSize.Width;
            if (size.Height <= 0.00001) size.Height = _boxSize.Height;

            objData.bitmap = new Bitmap(this.Width, this.Height);

            objData.bitmap.MakeTransparent();
            objData.draw.Graph = Graphics.FromImage(objData.bitmap);

            objData.draw.GetScale((double)0, (double)0, (double)_boxSize.Width, (double)_boxSize.Height);
            
            this.objData.Add(objData);

            return this.objData.Count;  // first is 1
        }

        public bool RemoveBox(int index)
        {
            // Indices are 1-based, as returned by AddBoxObject, and an out-of-range index gives
            // false. Removing a layer moves every later layer down by one, so an index a caller
            // kept for a later layer then refers to the next layer.
            if (index < 1) return false;
            if (index > objData.Count) return false;
            objData.RemoveAt(index - 1);
            return true;
        }

        public DrawLib BoxObject(int index)
        {
            if (index < 1) return null;
            if (index > objData.Count) return null;
            return objData[index - 1].draw;
        }

        public ObjectPosition BoxObjectPosition(int index)
        {
            if (index < 1) return null;
            if (index > objData.Count) return null;
            return objData[index - 1].objPosition;
        }
        #endregion

        #region Classes
        public class ObjectPosition
        {
            public float X
            {
                get;
                set;
            }
            public float Y
            {
                get;
                set;
            }
            public float RotX
            {
                get;
                set;
            }
            public float RotY
            {
                get;
                set;
            }
            public float Angle
            {
                get;
                set;
            }
        }

        /// <summary>
        /// One layer: its bitmap, the requested size, the DrawLib bound to that bitmap, and the
        /// placement that Refresh applies.
        /// </summary>
        private class ObjectData
        {
            public Bitmap bitmap;
            public Size objSize;
            public DrawLib draw = new DrawLib();
            public ObjectPosition objPosition = new ObjectPosition();
        }
        #endregion

        // aufruf des refresh durch den benutzer : control.Refresh();
        public new void Refresh()
        {
            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            Graphics Gr = Graphics.FromImage(bitmap);

            foreach (var objData in objData)
            {
                Bitmap tempMap = new Bitmap(objData.bitmap.Size.Width, objData.bitmap.Size.Height);
                Graphics graph = Graphics.FromImage(tempMap);

                #region Draw Rotation
                // Rotation is about the point (RotX, RotY) after it is converted through the
                // layer's DrawLib. The origin moves to that point, turns by Angle degrees and
                // moves back. Angles within 0.0001 of zero skip rotation.
                if (Math.Abs(objData.objPosition.Angle) > 0.0001) //rotation angles -> xmin, ymin for rotation
                {
                    float x = (float)(objData.draw.TranslateX(objData.objPosition.RotX));
                    float y = (float)(objData.draw.TranslateY(objData.objPosition.RotY));
                    graph.TranslateTransform(x, y);    // setze rotationsnullpunkt
                    graph.RotateTransform(objData.objPosition.Angle);
                    graph.TranslateTransform(-x, -y);   // setze rotationsnullpunkt
                }
                #endregion
                // X and Y are scaled by the DrawLib factor, and Y is negated in the translation,
                // so a positive Y moves the layer up. For example, Y 10 with Factor 2 shifts the
                // image 20 pixels up.
                float xPos = (float)(objData.objPosition.X * objData.draw.Factor);
                float yPos = (float)(objData.objPosition.Y * objData.draw.Factor);

                graph.TranslateTransform(xPos, -yPos);   // set position of pane image
                graph.DrawImage(objData.bitmap, new Point(0, 0));
                graph.TranslateTransform(-xPos, yPos);   // set position back 
                // Layers are drawn in list order, so a later layer covers an earlier one wherever
                // its pixels are not transparent.
                Gr.DrawImage(tempMap, new Point(0, 0));
                graph.Dispose();
                tempMap.Dispose();
            }
            Gr.Dispose();

            // A new bitmap is created on every refresh and the previous image is disposed once
            // replaced.
            Image oldImage = pictBox.Image;
            pictBox.Image = bitmap;
            if (oldImage != null) oldImage.Dispose();
        }

        private void pictBox_Resize(object sender, EventArgs e)
        {
            if (_resizeBusy) return;

            _resizeBusy = true;
            
            pictBox.Left = 0;
            pictBox.Top = 0;
            pictBox.Width = this.Width;
            pictBox.Height = this.Height;

            Refresh();
            _resizeBusy = false;
        }
    }
}
