/*
 * Reacts to a calculated cash flow resource usage results fact by queuing a client message on the
 * unit of work. The message carries only the project id, not the results.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCashFlowResourceUsageResults.GetCalculated
{
    using Facts.CashFlowResourceUsage;
    using Interfaces;
    using WebServices.Messages.CashFlowResourceUsage;

    public class QueueMessageToClients : EventHandlerBase,
        IHandle<CashFlowResourceUsageResultsCalculated>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(CashFlowResourceUsageResultsCalculated fact)
        {
            UnitOfWork.QueueMessage(new CashFlowResourceUsageResultsCalculatedMessage(fact.ProjectId));
        }
    }
}
