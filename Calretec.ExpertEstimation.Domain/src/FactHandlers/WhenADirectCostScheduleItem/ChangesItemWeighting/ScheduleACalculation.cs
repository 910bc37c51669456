/*
 * Requests a spread calculation for the project whenever a direct cost schedule item's weighting
 * changes.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemWeighting
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<DirectCostScheduleItemItemWeightingChanged>, IHandleFacts
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
           : base(unitOfWork) { }

        public void Handle(DirectCostScheduleItemItemWeightingChanged fact)
        {
            // No item id is passed, so the request covers the whole project, unlike the matrix
            // item handler's direct schedule calculation.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Spread);
        }
    }
}
