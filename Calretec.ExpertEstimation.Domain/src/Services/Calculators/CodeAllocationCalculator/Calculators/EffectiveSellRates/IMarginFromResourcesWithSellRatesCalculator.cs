/*
 * Declares a void step that takes the usage context, the effective sell rate context and a
 * per-resource-type context whose two totals have setters, so results can be written there.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface IMarginFromResourcesWithSellRatesCalculator : IAmACodeAllocationCalculatorDependency
    {
        void Calculate(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, IResourceSellRatesForResourceTypeCalculatorContext resourceSellRatesForResourceTypeCalculatorContext);
    }
}
