/*
 * Reacts to an EscalationResultsCalculated fact by building an EscalationResultsCalculatedMessage
 * that carries only the fact's project id and handing it to the unit of work's QueueMessage.
 */
using Calretec.ExpertEstimation.Domain.Facts.Escalation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Escalation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenEscalationResults.GetCalculated
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<EscalationResultsCalculated>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(EscalationResultsCalculated fact)
        {
            UnitOfWork.QueueMessage(new EscalationResultsCalculatedMessage(fact.ProjectId));
        }
    }
}
