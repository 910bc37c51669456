/*
 * Declares a void applicator for one ResourceType that takes the same inputs as the non-margin
 * markup calculator; the effective sell rate context it receives exposes a mutable
 * CurrentResourceSellRates dictionary.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface INonMarkupMarginResourceSellRateApplicator : IAmACodeAllocationCalculatorDependency
    {
        void ApplyNonMarginMarkupToSellRates(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, ResourceType resourceType);
    }
}
