/*
 * Asks for a subcontractor comparison recalculation of the project when subcontractor items are
 * updated, with a flag that turns later update facts into no-ops.
 */
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorItem.GetsUpdated
{
    public sealed class ScheduleACalculation : EventHandlerBase, IHandle<SubcontractorItemsUpdated>
    {
        /// <summary>
        /// Set only after ScheduleCalculation returns, so if that call throws it stays false and
        /// the next fact tries again.
        /// </summary>
        private bool _scheduled;

        public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Schedules the recalculation only once per handler instance, however many item updates
        /// are raised.
        /// </summary>
        public void Handle(SubcontractorItemsUpdated fact)
        {
            if (_scheduled)
            {
                return;
            }

            // The project id comes from the first fact alone; a later fact for another project is
            // skipped by the check above.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.SubcontractorComparisons, false);
            _scheduled = true;
        }
    }
}
