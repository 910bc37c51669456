/*
 * Reacts to a linked project needing calculation by scheduling escalation and cash flow
 * calculations on the unit of work. The target is the fact's LinkedProjectId, not the id of any
 * project that refers to it.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.LinkedProjectNeedsCalculating
{
    public class ScheduleLinkedProjectCalculations : EventHandlerBase, IHandle<LinkedProjectRequiresCalculation>
    {
        public ScheduleLinkedProjectCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// All three calls pass the same linked project id. Only the ScheduledCalculationType
        /// differs, and the calls are made in the order written.
        /// </summary>
        public void Handle(LinkedProjectRequiresCalculation fact)
        {
            // Scheduling a calculation does not cascade to further linked projects.
            UnitOfWork.ScheduleCalculation(fact.LinkedProjectId, ScheduledCalculationType.Escalation);
            UnitOfWork.ScheduleCalculation(fact.LinkedProjectId, ScheduledCalculationType.Escalation);
            UnitOfWork.ScheduleCalculation(fact.LinkedProjectId, ScheduledCalculationType.CashFlow);
        }
    }
}
