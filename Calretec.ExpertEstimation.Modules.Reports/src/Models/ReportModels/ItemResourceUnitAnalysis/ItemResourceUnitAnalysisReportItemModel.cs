/*
 * One row of the item resource-unit analysis report: the item's identity, quantity and unit, plus
 * the total and rate for the single unit chosen for analysis.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ItemResourceUnitAnalysis
{
    public class ItemResourceUnitAnalysisReportItemModel
    {
        public string LineNumber { get; set; }

        public string ItemNumber { get; set; }

        public string Description { get; set; }

        public decimal? Quantity { get; set; }

        public string Unit { get; set; }

        public decimal? SelectedUnitTotal { get; set; }

        public decimal? SelectedUnitRate { get; set; }
    }
}
