/*
 * Forwards calculated code allocation results to clients. The queued message carries the project
 * id, the results and the source calculation type, all taken from the fact unchanged.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCodeAllocationResults.GetCalculated
{
    using Facts.CodeAllocation;
    using Interfaces;
    using WebServices.Messages.Codes;

    public class QueueMessageToClients : EventHandlerBase, IHandle<CodeAllocationResultsCalculated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }
        public void Handle(CodeAllocationResultsCalculated fact)
        {
            UnitOfWork.QueueMessage(new CodeAllocationResultsCalculatedMessage(fact.ProjectId,fact.Results, fact.SourceCalculationType));
        }
    }
}
