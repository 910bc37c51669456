/*
 * Schedules a recalculation of the project's subcontractor comparisons every time a subcontractor
 * item's quoted rate changes. Only the fact's project id is used.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorItem.ChangesQuotersRate
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorItemQuotersRateChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorItemQuotersRateChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons);
        }
    }
}
