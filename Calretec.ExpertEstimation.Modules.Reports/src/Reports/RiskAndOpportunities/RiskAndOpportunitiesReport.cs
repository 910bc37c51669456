/*
 * Prints risks and opportunities as one table: line, comment, cost per resource kind, likelihood
 * and total. The model is the only record, and the callback given to AddDynamicContent adds the
 * table band when the base class runs it.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.RiskAndOpportunities;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.RiskAndOpportunities
{
    /// <summary>
    /// Risk and opportunities: one row per risk or opportunity.
    /// </summary>
    public class RiskAndOpportunitiesReport : ExpertEstimationReport
    {
        public RiskAndOpportunitiesReport(RiskAndOpportunitiesReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            // The four inherited formatters are passed together so that each formatted column is
            // given the one its format names.
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Labour, Plant, Material, Subcontract and Other each use the total format, and
                // PercentageLikely is the only percentage column. Rows come from the model's
                // Items.
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Comment", "Comment"),
                    new ReportColumn("Labour", "Labour", ReportColumnFormat.Total),
                    new ReportColumn("Plant", "Plant", ReportColumnFormat.Total),
                    new ReportColumn("Material", "Material", ReportColumnFormat.Total),
                    new ReportColumn("Subcontract", "Subcontract", ReportColumnFormat.Total),
                    new ReportColumn("Other", "Other", ReportColumnFormat.Total),
                    new ReportColumn("% Likely", "PercentageLikely", ReportColumnFormat.Percentage),
                    new ReportColumn("Total", "Total", ReportColumnFormat.Total));
            });
        }
    }
}
