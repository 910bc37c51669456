/*
 * Announces deleted cash flow scenarios to clients by queuing a message that holds the project id
 * and one DTO per deleted scenario.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCashFlowScenarios.GetDeleted
{
    using Facts.CashFlowScenarios;
    using Interfaces;
    using System.Linq;
    using Dtos.CashFlowScenarios;
    using WebServices.Messages.CashFlowScenarios;

    public class QueueMessageToClient : EventHandlerBase, IHandle<CashFlowScenariosDeleted>

    {
        public QueueMessageToClient(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(CashFlowScenariosDeleted fact)
        {
            // Each deleted scenario is mapped to a DTO, and the sequence is materialised to an
            // array before the message is built. An empty scenario list yields an empty array.
            var scenarioDtos = fact.Scenarios.Select(s => new CashFlowScenarioDto(s)).ToArray();
            UnitOfWork.QueueMessage(new CashFlowScenariosDeletedMessage(fact.ProjectId, scenarioDtos));
        }
    }
}
