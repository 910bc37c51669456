/*
 * Reacts to a subcontractor factor change by asking the unit of work to schedule a subcontractor
 * comparisons calculation for the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractor.ChangesFactor
{
    /// <summary>
    /// Schedules a default recalculation of the project when a subcontractor's factor changes.
    /// </summary>
    public sealed class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorFactorChanged>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(SubcontractorFactorChanged fact)
        {
            // Only ProjectId is read from the fact; the trailing false matches the other
            // subcontractor-level handlers.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);
        }
    }
}
