/*
 * Declares an empty public class with only a parameterless constructor.
 */
using System.Windows.Forms;
using CommonToolsLibrary;

namespace CommonToolsLibrary.Drawing
{
    public class DrawLibXY
    {
        public DrawLibXY()
        {
        }
    }
}
