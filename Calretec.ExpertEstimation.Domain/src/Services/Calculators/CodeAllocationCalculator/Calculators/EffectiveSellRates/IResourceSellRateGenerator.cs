/*
 * Declares a void generator that works on one ResourceType per call, receiving the usage context
 * and the effective sell rate context, whose CurrentResourceSellRates dictionary can take new
 * entries.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface IResourceSellRateGenerator : IAmACodeAllocationCalculatorDependency
    {
        void GenerateResourceSellRatesForResourceType(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, ResourceType resourceType);
    }
}
