/*
 * Maps a report event's sender and the report's bound items to the item for the current row,
 * returning the sender as a table along with it.
 */
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using DevExpress.XtraReports.UI;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.Formatters
{
    public static class ReportControlResolver<T>
        where T : IFormatReportItems
    {
        public static XRTable? ResolveTable(object sender, T[]? items, out IFormatReportItems? currentItem)
        {
            if (sender is not XRTable table ||
                items is null)
            {
                currentItem = null;

                return null;
            }

            int index = table.Report.CurrentRowIndex;
            // An index past the array's end, such as 5 with 5 items, sets both outputs to null, so
            // callers skip styling.
            if (index >= items.Length)
            {
                currentItem = null;

                return null;
            }

            currentItem = items[index];

            return table;
        }
    }
}
