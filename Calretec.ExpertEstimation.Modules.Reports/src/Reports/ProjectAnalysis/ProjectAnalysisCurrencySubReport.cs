/*
 * Sub-report that lists the currency figures of a project analysis model in a table with two
 * totals and a percentage share. Unlike the main reports, it builds its band directly in the
 * constructor rather than through a deferred callback.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectAnalysis
{
    /// <summary>
    /// The currency summary printed with the project analysis; empty when the model has none.
    /// </summary>
    public class ProjectAnalysisCurrencySubReport : SubReportBase
    {
        public ProjectAnalysisCurrencySubReport(ProjectAnalysisReportModel reportModel)
            : base(reportModel)
        {
            // A null CurrencyReport yields an empty source, so the table prints no rows; otherwise
            // the source is a one-element array holding it.
            DataSource = reportModel.CurrencyReport == null ? new object[0] : new object[] { reportModel.CurrencyReport };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // The two total columns use the total format and the share column the percentage
            // format; code and name are plain text.
            PlainReportLayout.AddTableBand(this, "Currencies", width, formatters,
                new ReportColumn("Code", "CurrencyCode"),
                    new ReportColumn("Currency", "CurrencyName"),
                    new ReportColumn("Total", "TotalValue", ReportColumnFormat.Total),
                    new ReportColumn("Base Total", "TotalBaseValue", ReportColumnFormat.Total),
                    new ReportColumn("% of Total", "PercentageOfTotalValue", ReportColumnFormat.Percentage));
        }
    }
}
