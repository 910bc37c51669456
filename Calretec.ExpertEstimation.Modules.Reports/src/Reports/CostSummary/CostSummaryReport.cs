/*
 * Produces the cost summary with resource type totals. The model is the single top-level record. A
 * band added in the AddDynamicContent callback shows each schedule item with its labour, plant,
 * material, subcontract and other totals, followed by the estimated rate and total.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostSummary;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.CostSummary
{
    /// <summary>
    /// Cost summary with the resource type totals: one row per schedule item.
    /// </summary>
    public class CostSummaryReport : ExpertEstimationReport
    {
        public CostSummaryReport(CostSummaryReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            AddDynamicContent(() =>
            {
                // Twelve columns share the printable width, and all five resource totals plus the
                // estimated total use the total formatter. The resource totals run Labour, Plant,
                // Material, whereas the cash flow report orders them Labour, Material, Plant.
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Labour", "LabourTotal", ReportColumnFormat.Total),
                    new ReportColumn("Plant", "PlantTotal", ReportColumnFormat.Total),
                    new ReportColumn("Material", "MaterialTotal", ReportColumnFormat.Total),
                    new ReportColumn("Subcontract", "SubcontractTotal", ReportColumnFormat.Total),
                    new ReportColumn("Other", "OtherTotal", ReportColumnFormat.Total),
                    new ReportColumn("Rate", "EstimatedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "EstimatedTotal", ReportColumnFormat.Total));
            });
        }
    }
}
