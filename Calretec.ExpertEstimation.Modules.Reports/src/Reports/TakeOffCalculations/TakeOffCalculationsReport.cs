/*
 * Builds a printed report whose single record is the take-off calculations model, with one table
 * of three text columns bound to the model's TakeOffSets member.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.TakeOffCalculations;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.TakeOffCalculations
{
    /// <summary>
    /// Take-off calculations: one row per selected take-off set.
    /// </summary>
    public class TakeOffCalculationsReport : ExpertEstimationReport
    {
        public TakeOffCalculationsReport(TakeOffCalculationsReportModel reportModel)
            : base(reportModel)
        {
            // The model is wrapped in a one-element array so the report has exactly one record,
            // and the band's data member is named relative to it.
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            // The table's width is the space between the margins: a page 850 wide with margins of
            // 100 on each side leaves 650.
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                PlainReportLayout.AddTableBand(this, "TakeOffSets", width, formatters,
                    new ReportColumn("Take-Off", "TakeOffName"),
                    new ReportColumn("Reference", "ReferenceName"),
                    new ReportColumn("Description", "Description"));
            });
        }
    }
}
