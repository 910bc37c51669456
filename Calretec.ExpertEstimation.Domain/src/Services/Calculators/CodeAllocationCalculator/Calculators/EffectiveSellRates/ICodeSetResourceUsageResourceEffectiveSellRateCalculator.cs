/*
 * Declares a calculator that takes the usage context, a cost schedule item model and its spread
 * result, and returns a dictionary of decimals keyed by Guid. The context builder in this
 * namespace takes the same three inputs.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public interface ICodeSetResourceUsageResourceEffectiveSellRateCalculator : IAmACodeAllocationCalculatorDependency
    {
        IDictionary<System.Guid, decimal> Calculate(ICodeSetResourceUsageCalculatorContext calculationContext, ICostScheduleItemCalculationModel costScheduleItemCalculationModel, ICostScheduleItemSpreadResultCalculationModel spreadResult);
    }
}
