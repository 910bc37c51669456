/*
 * When a resource's sell rate type changes, queues three calculations for the project on the unit
 * of work: direct cost schedule, overhead cost schedule and estimated costs.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ResourceSellRateTypeChanges
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ResourceSellRateTypeChanged>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourceSellRateTypeChanged fact)
        {
            // Only the project id is passed, with no item ids. This differs from the
            // three-argument ScheduleCalculation calls in ScheduleACalculation.
            UnitOfWork.ScheduleCalculation(fact.Project.Id, ScheduledCalculationType.DirectCostSchedule);
            UnitOfWork.ScheduleCalculation(fact.Project.Id, ScheduledCalculationType.OverheadCostSchedule);
            UnitOfWork.ScheduleCalculation(fact.Project.Id, ScheduledCalculationType.EstimatedCosts);
        }
    }
}
