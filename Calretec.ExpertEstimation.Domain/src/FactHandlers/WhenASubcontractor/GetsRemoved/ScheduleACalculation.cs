/*
 * Whenever subcontractors are removed, schedules a subcontractor comparisons calculation for the
 * fact's project on the unit of work. It uses the same arguments as the other scheduling handlers.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.GetsRemoved
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorsRemoved>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorsRemoved fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);
        }

    }
}
