/*
 * Contract for a resource usage step on a schedule item within a resource calculation context; it
 * returns nothing and is given the item's result.
 */
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Calculators
{
    public interface IScheduleItemResourceUsageCalculator
    {
        void Calculate(IScheduleItemResourceCalculationContext parentContext, ICostScheduleItem item, ICostScheduleItemCalculationResult itemResult);
    }
}
