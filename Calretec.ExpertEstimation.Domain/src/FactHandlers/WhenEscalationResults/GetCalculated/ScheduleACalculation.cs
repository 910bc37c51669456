/*
 * When escalation results are calculated, this handler asks the unit of work to schedule an
 * estimated costs calculation for the same project; it does not run the calculation itself.
 */
using Calretec.ExpertEstimation.Domain.Facts.Escalation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEscalationResults.GetCalculated
{
    public class ScheduleACalculation : EventHandlerBase, IHandle<EscalationResultsCalculated>
    {
        public ScheduleACalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(EscalationResultsCalculated fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId,
                ScheduledCalculationType.EstimatedCosts);
        }
    }
}
