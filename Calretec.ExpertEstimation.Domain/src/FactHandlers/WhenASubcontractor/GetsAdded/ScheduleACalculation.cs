/*
 * Whenever a subcontractor is added, schedules a subcontractor comparisons calculation for the
 * project on the unit of work. It uses the same arguments as the other scheduling handlers here.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.GetsAdded
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorAdded>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorAdded fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);
        }
    }
}
