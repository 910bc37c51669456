/*
 * Declares a calculator that returns one decimal for a single ResourceType, given the usage
 * context and the effective sell rate context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface INonMarginMarkupCalculator : IAmACodeAllocationCalculatorDependency
    {
        decimal Calculate(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, ResourceType resourceType);
    }
}
