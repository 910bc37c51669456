/*
 * Works out effective sell rates for one cost schedule item from a context, the item's calculation
 * result and its direct-cost spread result. The rates come back as a map of Guid keys to decimal
 * values.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Domain.Entities;
    using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;

    public interface ICodeSetResourceUsageResourceEffectiveSellRateCalculator
    {
        IDictionary<Guid, decimal> CalculateResourceEffectiveSellRatesForItem(
            CodeSetResourceUsageResourceEffectiveSellRateCalculatorContext context,
            ICostScheduleItemCalculationResult costScheduleItemResult,
            IDirectCostScheduleItemSpreadResult spreadResult);
    }
}
