/*
 * After subcontractor comparisons are removed, asks the unit of work to schedule a subcontractor
 * comparisons calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsRemoved
{
    /// <summary>
    /// Schedules a default recalculation of the project after comparisons are removed.
    /// </summary>
    public class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorComparisonsRemoved>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorComparisonsRemoved fact)
        {
            // UpdateTheResources in this namespace handles the same fact and resets the quoted
            // resources; this handler only schedules the calculation.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);
        }
    }
}
