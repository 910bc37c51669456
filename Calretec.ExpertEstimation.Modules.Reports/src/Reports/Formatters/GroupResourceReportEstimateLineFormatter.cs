/*
 * Styles one table row of a group resource report from the report's current data row, which must
 * implement IFormatReportItems or nothing changes. The font is built from the parent table's font
 * and assigned to every cell, and the highlight is set on the whole table rather than on the row.
 */
using System.Drawing;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using DevExpress.XtraReports.UI;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters
{
    public static class GroupResourceReportEstimateLineFormatter
    {
        public static void ApplyStyle(XRTableRow row)
        {
            IFormatReportItems? currentItem = row.Report.GetCurrentRow() as IFormatReportItems;
            if (currentItem is null)
            {
                return;
            }

            Font font = CreateFont(row.Table, currentItem);
            // All cells of the row share one Font instance.
            foreach (XRTableCell cell in row.Cells)
            {
                cell.Font = font;
            }

            ApplyHighlighting(currentItem, row.Table);
        }

        private static void ApplyHighlighting(IFormatReportItems item, XRTable table)
        {
            if (item.Highlight != null)
            {
                System.Windows.Media.Color colour = item.Highlight.Value;
                table.BackColor = Color.FromArgb(colour.A, colour.R, colour.G, colour.B);
                
                return;
            }

            table.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Family and size come from the table, not the row. IsExcluded gives Strikeout alone and
        /// drops bold, italic and underline; otherwise the three flags are OR-ed, so bold plus
        /// underline gives Bold | Underline.
        /// </summary>
        private static Font CreateFont(XRTable table, IFormatReportItems item)
        {
            FontFamily fontFamily = ((Font)table.Font).FontFamily;
            float fontSize = table.Font.Size;
            FontStyle fontStyle = FontStyle.Regular;

            if (item.IsExcluded)
            {
                fontStyle = FontStyle.Strikeout;
            }
            else
            {
                if (item.IsBold)
                {
                    fontStyle = fontStyle | FontStyle.Bold;
                }

                if (item.IsItalics)
                {
                    fontStyle = fontStyle | FontStyle.Italic;
                }

                if (item.IsUnderlined)
                {
                    fontStyle = fontStyle | FontStyle.Underline;
                }
            }

            return new Font(fontFamily, fontSize, fontStyle);
        }
    }
}
