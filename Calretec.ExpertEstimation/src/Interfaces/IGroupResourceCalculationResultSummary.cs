/*
 * Summary for a group resource: a settable base quantity and its cost estimate calculation result.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IGroupResourceCalculationResultSummary : IResourceCalculationResultSummary, IResourceForAccumulatingUsage
    {
        decimal BaseQuantity { get; set; }
        ICostEstimateCalculationResult CostEstimateCalculationResult { get; }
    }
}
