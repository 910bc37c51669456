/*
 * Queues a client message with the project id, the scenario id and the new name whenever a cash
 * flow scenario is renamed. Every fact queues its own message, with no batching across facts.
 */
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.ChangesName;

public class QueueMessageToClient : EventHandlerBase, IHandle<CashFlowScenarioNameChanged>
{
    public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(CashFlowScenarioNameChanged fact)
    {
        var message = new CashFlowScenarioNameChangedMessage(fact.ProjectId, 
            fact.Scenario.Id, 
            fact.Scenario.Name);
        UnitOfWork.QueueMessage(message);
    }
}
