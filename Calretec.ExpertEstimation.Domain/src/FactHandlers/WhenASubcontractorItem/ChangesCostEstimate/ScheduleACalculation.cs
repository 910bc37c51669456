/*
 * Whenever a subcontractor item's cost estimate changes, schedules a subcontractor comparisons
 * calculation for the fact's project on the unit of work. It uses the same arguments as the other
 * scheduling handlers.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorItem.ChangesCostEstimate
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorItemCostEstimateChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorItemCostEstimateChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);
        }

    }
}
