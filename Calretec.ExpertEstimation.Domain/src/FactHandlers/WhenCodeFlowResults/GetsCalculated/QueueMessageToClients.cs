/*
 * Passes calculated code flow results on to clients by queuing a message with the project id and
 * the ids of the code sets that were calculated.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCodeFlowResults.GetsCalculated
{
    using Facts.CodeFlow;
    using Interfaces;
    using WebServices.Messages.CodeFlow;

    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeFlowResultsCalculatedFact>

    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(CodeFlowResultsCalculatedFact fact)
        {
            UnitOfWork.QueueMessage(new CodeFlowResultsCalculatedMessage(fact.ProjectId, fact.CalculatedCodeSetIds));
        }
    }
}
