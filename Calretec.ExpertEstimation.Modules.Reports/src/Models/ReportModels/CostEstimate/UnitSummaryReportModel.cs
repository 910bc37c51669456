/*
 * Holds a unit, its quantity and that quantity per unit of the item.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
    public class UnitSummaryReportModel
    {
        public UnitSummaryReportModel(string unit, decimal quantity, decimal? itemQuantity, int roundToDecimalPlaces)
        {
            this.Unit = unit;
            this.Quantity = quantity;
            // A null or zero item quantity gives null instead of dividing by zero; for example, 30
            // over 12 gives 2.5.
            this.Per = itemQuantity == null || itemQuantity == 0 ? (decimal?)null : quantity / itemQuantity.Value;
        }

        public string Unit { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Per { get; set; }
    }
}
