/*
 * Prints spread nominations in a ten-column table: item identity, quantity and unit, estimated
 * rate and total, sell rate and total, and the nominated value. The model is the only record, and
 * a lambda registered with AddDynamicContent adds the table band from the model's Items.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadNominations;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;

namespace Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadNominations
{
    /// <summary>
    /// Spread nominations: one row per item with its cost, sell and nominated values.
    /// </summary>
    public class SpreadNominationsReport : ExpertEstimationReport
    {
        public SpreadNominationsReport(SpreadNominationsReportModel reportModel)
            : base(reportModel)
        {
            DataSource = new[] { reportModel };
            var formatters = new ReportCellFormatters(FormatCellQuantity, FormatCellRate, FormatCellTotal, FormatCellPercentage);
            float width = PageWidth - Margins.Left - Margins.Right;
            // The lambda keeps the width and formatters computed above.
            AddDynamicContent(() =>
            {
                // Rate columns pair with total columns, as EstimatedRate with EstimatedTotal and
                // SellRate with SellTotal. NominationValue also uses the total format.
                PlainReportLayout.AddTableBand(this, "Items", width, formatters,
                    new ReportColumn("Line", "LineNumber"),
                    new ReportColumn("Item", "ItemNumber"),
                    new ReportColumn("Description", "Description"),
                    new ReportColumn("Quantity", "Quantity", ReportColumnFormat.Quantity),
                    new ReportColumn("Unit", "Unit"),
                    new ReportColumn("Rate", "EstimatedRate", ReportColumnFormat.Rate),
                    new ReportColumn("Total", "EstimatedTotal", ReportColumnFormat.Total),
                    new ReportColumn("Sell Rate", "SellRate", ReportColumnFormat.Rate),
                    new ReportColumn("Sell Total", "SellTotal", ReportColumnFormat.Total),
                    new ReportColumn("Nomination", "NominationValue", ReportColumnFormat.Total));
            });
        }
    }
}
