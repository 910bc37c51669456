/*
 * Holds one get-only ResourceType and two decimal totals, which have setters so that callers can
 * fill them in and read them later.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface IResourceSellRatesForResourceTypeCalculatorContext
    {
        ResourceType ResourceType { get; }
        decimal CostTotalExcludingResourcesWithSellRates { get; set; }
        decimal TotalMargin { get; set; }
    }
}
