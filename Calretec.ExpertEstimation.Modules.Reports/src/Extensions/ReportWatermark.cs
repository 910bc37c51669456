/*
 * Builds a red, semi-transparent, forward-diagonal text watermark drawn in front of report
 * content, at a font size the caller chooses.
 */
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.XtraPrinting.Drawing;

namespace Calretec.ExpertEstimation.Modules.Reports.Extensions
{
    public static class ReportWatermark
    {
        public static Watermark Create(string text, int fontEmSize)
        {
            var watermark = new Watermark
            {
                TextDirection = DirectionMode.ForwardDiagonal,
                ForeColor = Color.Red,
                TextTransparency = 150,
                ShowBehind = false,
                Text = text,
            };

            // The font is replaced after construction, so the default font family is kept and only
            // the size changes to fontEmSize.
            watermark.Font = new DXFont(watermark.Font.Name, fontEmSize);

            return watermark;
        }
    }
}
