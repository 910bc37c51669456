/*
 * Declares the builder for the effective sell rate context. Build takes the usage context, a cost
 * schedule item model and its spread result, and returns the context that the margin, markup and
 * sell rate steps here take as a parameter.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContextBuilder : IAmACodeAllocationCalculatorDependency
    {
        ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context, ICostScheduleItemCalculationModel costScheduleItemCalculationModel, ICostScheduleItemSpreadResultCalculationModel costScheduleItemSpreadResultCalculationModel);
    }
}
