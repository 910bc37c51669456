/*
 * Picks black or white text to read against a background colour, using a weighted brightness in
 * the 0 to 255 range.
 */
using System;
using System.Drawing;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters
{
    public static class SystemDrawingColorExtensions
    {
        public static Color ResolveForegroundOptimistically(this Color colour)
        {
            if (colour.A != 255)
            {
                return Color.Black;
            }

            // Only fully opaque colours can get white text. For example, (100,100,100) scores 100
            // and gets white, while yellow (255,255,0) scores 240 and gets black.
            return colour != Color.Transparent && PerceivedBrightness(colour) <= 140
                ? Color.White
                : Color.Black;
        }
        
        public static int PerceivedBrightness(Color c)
        {
            return (int) Math.Sqrt(c.R * c.R * .299
                                   + c.G * c.G * .587
                                   + c.B * c.B * .114);
        }
    }
}
