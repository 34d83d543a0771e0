/*
 * Provides a fixed set of common screen sizes as static read-only properties, each returning a
 * width and height pair wrapped in the nested item type. Every getter builds a new item on each
 * read, so a caller may change the public width or height it received without affecting later
 * reads of the same property. The item's Size property turns the current pair into a
 * System.Drawing.Size, which is why that namespace is imported. Nothing is shared between calls,
 * and no call order is needed.
 */
using System.Drawing;

namespace CommonToolsLibrary
{
    /// <summary>
    /// 
    /// The most popular screen resolutions are listed as a nested class here. 
    /// To use this class, just instantiate into a variable to set the width and height of the screen.
    /// 
    /// <para>Sample usage :</para>
    /// <para>DisplayResolutions.DisplayResolutionItem resolution = DisplayResolutions.Display_1280x720;</para>
    /// <para>int width = resolution.width;</para>
    /// or
    /// <para>int height = resolution.height;</para>
    /// 
    /// <para>Here is the list of available resolutions:</para>
    /// <para>Display_2880x1620,</para>
    /// <para>Display_2048x1536,</para>
    /// <para>Display_1920x1440,</para>
    /// <para>Display_1920x1200,</para>
    /// <para>Display_1920x1080,</para>
    /// <para>Display_1680x1050,</para>
    /// <para>Display_1600x1200,</para>
    /// <para>Display_1600x1024,</para>
    /// <para>Display_1600x900,</para>
    /// <para>Display_1440x900,</para>
    /// <para>Display_1360x768,</para>
    /// <para>Display_1280x1024,</para>
    /// <para>Display_1280x960,</para>
    /// <para>Display_1280x800,</para>
    /// <para>Display_1280x768,</para>
    /// <para>Display_1280x720,</para>
    /// <para>Display_1152x864,</para>
    /// <para>Display_1024x768,</para>
    /// <para>Display_800x600</para>
    /// </summary>
    public static class DisplayResolutions
    {

        /// <summary>
        /// This is the largest entry in the set, and like every property here it has only a getter,
        /// so the preset pair cannot be reassigned through the class.
        /// </summary>
        public static DisplayResolutionItem Display_2880x1620
        {
            get {
                // A new object is made on each read, so two reads of this property give two
                // distinct instances that compare unequal by reference, since the item type does
                // not override equality.
                return new DisplayResolutionItem
                {
                    width = 2880,
                    height = 1620
                };
            }
        }

        public static DisplayResolutionItem Display_2048x1536
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 2048,
                    height = 1536
                };
            }
        }

        public static DisplayResolutionItem Display_1920x1440
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1920,
                    height = 1440
                };
            }
        }

        public static DisplayResolutionItem Display_1920x1200
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1920,
                    height = 1200
                };
            }
        }

        public static DisplayResolutionItem Display_1920x1080
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1920,
                    height = 1080
                };
            }
        }

        /// <summary>
        /// 1680x1050 has the same 16:10 ratio as 1920x1200 (1680 / 1050 = 1920 / 1200 = 1.6), and
        /// Size on this item yields (1680, 1050).
        /// </summary>
        public static DisplayResolutionItem Display_1680x1050
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1680,
                    height = 1050
                };
            }
        }

        public static DisplayResolutionItem Display_1600x1200
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1600,
                    height = 1200
                };
            }
        }

        public static DisplayResolutionItem Display_1600x1024
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1600,
                    height = 1024
                };
            }
        }

        /// <summary>
        /// 1600x900 is 16:9, like 1920x1080 and 1280x720: 1600 / 900 = 1920 / 1080 = 1280 / 720 ≈
        /// 1.78.
        /// </summary>
        public static DisplayResolutionItem Display_1600x900
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1600,
                    height = 900
                };
            }
        }

        public static DisplayResolutionItem Display_1440x900
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1440,
                    height = 900
                };
            }
        }

        /// <summary>
        /// 1360 / 768 ≈ 1.77, which is close to 16:9 but not exactly 16:9.
        /// </summary>
        public static DisplayResolutionItem Display_1360x768
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width =  1360,
                    height = 768
                };
            }
        }

        /// <summary>
        /// 1280x1024 is 5:4 (1.25), which is narrower than the 4:3 entries such as 1280x960.
        /// </summary>
        public static DisplayResolutionItem Display_1280x1024
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1280,
                    height = 1024
                };
            }
        }

        public static DisplayResolutionItem Display_1280x960
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1280,
                    height = 960
                };
            }
        }

        public static DisplayResolutionItem Display_1280x800
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1280,
                    height = 800
                };
            }
        }

        public static DisplayResolutionItem Display_1280x768
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1280,
                    height = 768
                };
            }
        }

        public static DisplayResolutionItem Display_1280x720
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1280,
                    height = 720
                };
            }
        }

        public static DisplayResolutionItem Display_1152x864
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1152,
                    height = 864
                };
            }
        }

        public static DisplayResolutionItem Display_1024x768
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 1024,
                    height = 768
                };
            }
        }

        /// <summary>
        /// This is the smallest entry in the set, with 480000 pixels (800 * 600).
        /// </summary>
        public static DisplayResolutionItem Display_800x600
        {
            get
            {
                return new DisplayResolutionItem
                {
                    width = 800,
                    height = 600
                };
            }
        }

        /// <summary>
        /// This is a plain mutable holder: width and height are public fields with no validation,
        /// so zero or negative values are accepted, and an instance made directly starts at 0 by 0.
        /// </summary>
        public class DisplayResolutionItem
        {
            /// <summary>
            /// This is the horizontal pixel count, and Size reads it at the moment Size is
            /// evaluated.
            /// </summary>
            public int width;
            public int height;

            /// <summary>
            /// Size is computed on every read from the current fields, so editing a fetched preset
            /// changes the next result, e.g. setting width = 1000 on the item from Display_1280x720
            /// gives a Size of 1000 by 720.
            /// </summary>
            public Size Size { get { return new Size(width, height); } }

        }
    }
}
