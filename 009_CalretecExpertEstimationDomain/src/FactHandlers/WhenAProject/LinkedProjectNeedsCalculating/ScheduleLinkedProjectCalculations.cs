using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.LinkedProjectNeedsCalculating
{
    /// <summary>
    /// Schedules every calculation a linked project needs: escalation items, escalation activities
    /// and cash flow.
    /// </summary>
    public class ScheduleLinkedProjectCalculations : EventHandlerBase, IHandle<LinkedProjectRequiresCalculation>
    {
        public ScheduleLinkedProjectCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(LinkedProjectRequiresCalculation fact)
        {
            // Linked-project recalculation is turned off on each of these calls so the
            // calculations do not cascade through further links.
            UnitOfWork.ScheduleCalculation(fact.LinkedProjectId, ScheduledCalculationType.Escalation, recalculateLinkedProjects: false);
            UnitOfWork.ScheduleCalculation(fact.LinkedProjectId, ScheduledCalculationType.Escalation, recalculateLinkedProjects: false);
            UnitOfWork.ScheduleCalculation(fact.LinkedProjectId, ScheduledCalculationType.CashFlow, recalculateLinkedProjects: false);
        }
    }
}
