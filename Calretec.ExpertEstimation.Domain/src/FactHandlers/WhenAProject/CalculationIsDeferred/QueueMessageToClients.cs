/*
 * Relays each CalculationDeferred fact to clients as a CalculationDeferredMessage holding the
 * project id and calculation type, passed to the unit of work's SendMessage; the handler keeps no
 * state.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CalculationIsDeferred
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<CalculationDeferred>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CalculationDeferred fact)
        {
            UnitOfWork.SendMessage(new CalculationDeferredMessage(fact.ProjectId, fact.CalculationType));
        }
    }
}
