/*
 * Queues a client message with the project id, the scenario id and the new IsActive value whenever
 * a cash flow scenario's active flag changes. Every fact queues its own message.
 */
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.ChangesIsActive;

public class QueueMessageToClient : EventHandlerBase, IHandle<CashFlowScenarioIsActiveChanged>
{
    public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(CashFlowScenarioIsActiveChanged fact)
    {
        var message = new CashFlowScenarioIsActiveChangedMessage(fact.ProjectId, 
            fact.Scenario.Id, 
            fact.Scenario.IsActive);
        UnitOfWork.QueueMessage(message);
    }
}
