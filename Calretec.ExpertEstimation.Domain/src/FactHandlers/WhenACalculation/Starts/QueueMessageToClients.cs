/*
 * On CalculationStarted, sends clients a Calculating status through the shared base helper. The
 * fact's project, calculation type and sequence number pass through unchanged.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACalculation.Starts
{
    public class QueueMessageToClients : CalculationStatusChangedFactHandlerBase, IHandle<CalculationStarted>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Handle(CalculationStarted fact)
        {
            SendMessage(fact.ProjectId, fact.CalculationType, CalculationStatus.Calculating, fact.SequenceNumber);
        }
    }
}
