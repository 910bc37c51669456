/*
 * Styles the table for the current cost schedule item, which ReportControlResolver finds from the
 * report's current row index. Included items are drawn bold and black, and excluded ones are
 * struck out in grey, both keeping the table's font family and size.
 */
using System.Drawing;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters
{
    public static class CostEstimateReportScheduleItemFormatter
    {
        public static void ApplyStyle(object sender, CostScheduleItemReportModel[] items)
        {
            XRTable? firstTable = ReportControlResolver<CostScheduleItemReportModel>.ResolveTable(sender, items, out IFormatReportItems? currentItem);
            if (firstTable is null ||
                currentItem is null)
            {
                return;
            }

            FontFamily fontFamily = ((Font)firstTable.Font).FontFamily;
            float fontSize = firstTable.Font.Size;
            FontStyle fontStyle = FontStyle.Bold;
            Color colour = Color.Black;

            // Exclusion replaces Bold rather than adding to it, so struck-out text is not bold.
            if (currentItem.IsExcluded)
            {
                fontStyle = FontStyle.Strikeout;
                colour = Color.Gray;
            }

            firstTable.Font = new Font(fontFamily, fontSize, fontStyle);
            firstTable.ForeColor = colour;
        }
    }
}
