namespace HCW2VideoDecoder
{
    using System;
    using System.Drawing;

    public static class ColorConversion
    {
        /// <summary>
        /// ITU-R BT.601 studio range in integers: Y from 16 to 235, U and V centred on 128.
        /// </summary>
        public static Color YuvToRgb(byte y, byte u, byte v)
        {
            int c = y - 16;
            int d = u - 128;
            int e = v - 128;

            int red = Clamp(((298 * c) + (409 * e) + 128) >> 8);
            int green = Clamp(((298 * c) - (100 * d) - (208 * e) + 128) >> 8);
            int blue = Clamp(((298 * c) + (516 * d) + 128) >> 8);

            return Color.FromArgb(red, green, blue);
        }

        private static int Clamp(int value)
        {
            return Math.Max(0, Math.Min(255, value));
        }
    }
}
