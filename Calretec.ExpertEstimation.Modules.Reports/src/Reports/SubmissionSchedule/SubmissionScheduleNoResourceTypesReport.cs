/*
 * Prints the submission schedule as one table of item, description, unit, quantity, sell rate and
 * sell total. The model is bound as the single record, and the table is built by a callback
 * registered with AddDynamicContent.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubmissionSchedule;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SubmissionSchedule
{
    /// <summary>
    /// Submission schedule without the resource type columns: one row per schedule item.
    /// </summary>
    public class SubmissionScheduleNoResourceTypesReport : ExpertEstimationReport
    {
        public SubmissionScheduleNoResourceTypesReport(SubmissionScheduleReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Rate and Total show SellRate and SellTotal, not estimated values. Quantity takes
                // the quantity format, while Item, Description and Unit are plain text.
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Rate", "SellRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "SellTotal", ReportColumnFormat.Total));
            });
        }
    }
}
