/*
 * On CalculationCompleted, tells clients that the calculation is Ready, keeping the fact's
 * project, calculation type and sequence number.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACalculation.Completes
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CalculationCompleted>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(CalculationCompleted fact)
        {
            // Builds the message itself instead of using the shared base helper, but it sends it
            // the same way, through UnitOfWork.SendMessage.
            var message = new CalculationStatusChangedMessage(fact.ProjectId, fact.CalculationType, CalculationStatus.Ready, fact.SequenceNumber);
            UnitOfWork.SendMessage(message);
        }
    }
}
