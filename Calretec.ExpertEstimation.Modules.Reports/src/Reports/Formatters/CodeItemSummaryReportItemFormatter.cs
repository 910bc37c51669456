/*
 * Styles the table for the current record of a code-set item summary report, where sender is
 * expected to be the XRTable raising the event and items the array the report is bound to.
 * ReportControlResolver maps the report's current row index to an item, and nothing changes when
 * no table or item comes back. Schedule items get only a font and black text, while estimate lines
 * also get a highlight background and grey text when excluded.
 */
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters
{
    public static class CodeItemSummaryReportItemFormatter
    {
        public static void ApplyStyle(object sender,
            ScheduleItemForCodeSetItemSummaryReportModel[] items)
        {
            XRTable? firstTable = ReportControlResolver<ScheduleItemForCodeSetItemSummaryReportModel>.ResolveTable(sender,
                items, out IFormatReportItems? currentItem);

            if (firstTable is null ||
                currentItem is null)
            {
                return;
            }

            firstTable.Font = CreateFont(firstTable, currentItem);
            firstTable.ForeColor = Color.Black;
        }

        public static void ApplyStyle(object sender,
            EstimateLineForCodeSetItemSummaryReportModel[] items)
        {
            XRTable? firstTable = ReportControlResolver<EstimateLineForCodeSetItemSummaryReportModel>.ResolveTable(sender,
                items, out IFormatReportItems? currentItem);

            if (firstTable is null ||
                currentItem is null)
            {
                return;
            }

            ApplyHighlighting(currentItem, firstTable);
            firstTable.Font = CreateFont(firstTable, currentItem);
            firstTable.ForeColor = currentItem.IsExcluded ? Color.Gray : Color.Black;
        }

        /// <summary>
        /// Keeps the table's current family and size and swaps only the style, so repeated calls do
        /// not change the size. Exclusion wins over emphasis: IsExcluded with IsBold yields
        /// Strikeout alone, while IsBold with IsItalics yields Bold | Italic.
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

        /// <summary>
        /// Converts the WPF colour channel by channel, alpha included. Without a highlight the
        /// background is reset to Transparent rather than left as it was set for an earlier item.
        /// </summary>
        private static void ApplyHighlighting(IFormatReportItems item, XRTable panel)
        {
            if (item.Highlight != null)
            {
                System.Windows.Media.Color colour = item.Highlight.Value;
                panel.BackColor = Color.FromArgb(colour.A, colour.R, colour.G, colour.B);

                return;
            }

            panel.BackColor = Color.Transparent;
        }
    }
}
