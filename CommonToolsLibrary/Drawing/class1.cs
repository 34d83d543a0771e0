/*
 * Declares an empty public class with only a parameterless constructor.
 */
using CommonToolsLibrary;

namespace CommonToolsLibrary.Drawing
{
    public class class1
    {
        public class1()
        {
        }
    }
}
