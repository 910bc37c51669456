/*
 * Exposes three nullable overhead totals for one resource type and serves as the value type of
 * ICodeSetProjectEstimatedCostsContext.ResourceTypeEstimatedCosts.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    public interface ICodeSetResourceTypeEstimatedCostsContext
    {
        decimal? OverheadTotal { get; }
        decimal? OverheadEscalationTotal { get; }
        decimal? OverheadTotalWithoutSellRates { get; }

    }
}
