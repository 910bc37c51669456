/*
 * Turns each CalculationError fact into a CalculationErrorMessage that carries the project id and
 * the failed calculation type, and hands it to the unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalculationErrors
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CalculationError>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CalculationError fact)
        {
            var calculationErrorMessage = new CalculationErrorMessage(fact.ProjectId, fact.CalculationType);

            // This uses SendMessage, not the QueueMessage call that most of the other handlers
            // here use.
            UnitOfWork.SendMessage(calculationErrorMessage);
        }
    }
}
