/*
 * Declares a calculator that returns one decimal from a cost schedule item model and its spread
 * result, the same type as the context's SpreadValueFromUnusedResourceTypes.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface IUnusedResourceTypeSpreadTotalCalculator : IAmACodeAllocationCalculatorDependency
    {
        decimal Calculate(ICostScheduleItemCalculationModel costScheduleItemCalculationModel, ICostScheduleItemSpreadResultCalculationModel spreadResult);
    }
}
