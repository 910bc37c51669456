/*
 * On PersistenceStarted, sends clients a Persisting status through the shared base helper. The
 * fact's project, calculation type and sequence number pass through unchanged.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACalculation.Persists
{
    public class QueueMessageToClients : CalculationStatusChangedFactHandlerBase, IHandle<PersistenceStarted>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(PersistenceStarted fact)
        {
            SendMessage(fact.ProjectId, fact.CalculationType, CalculationStatus.Persisting, fact.SequenceNumber);
        }
    }
}
