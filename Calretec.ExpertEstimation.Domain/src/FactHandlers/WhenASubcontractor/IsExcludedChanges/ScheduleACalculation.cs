/*
 * Whenever a subcontractor's excluded state changes, schedules a subcontractor comparisons
 * calculation for the fact's project on the unit of work. Nothing is queued for clients here.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.IsExcludedChanges
{
    public sealed class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorIsExcludedChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorIsExcludedChanged fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);
        }
    }
}
