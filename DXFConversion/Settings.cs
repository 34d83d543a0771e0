namespace DXFConversion
{
    public static class Settings
    {
        /// <summary>
        /// Distance under which two end points count as one (drawing units).
        /// </summary>
        public static double MinimumGapDistance = 0.001;
    }
}
