/*
 * Contract for a calculator that works on a cost schedule item and a concrete result object and
 * returns nothing.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Calculators
{
    public interface IAnticipatedValueCalculator
    {
        void Calculate(ICostScheduleItem item, CostScheduleItemCalculationResult itemResult);
    }
}
