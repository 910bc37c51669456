/*
 * Queues a client message with the project id, the scenario id and the new description each time a
 * cash flow scenario's description changes. Unlike the carbon profile handlers, every fact queues
 * its own message, with no batching across facts.
 */
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.ChangesDescription;

public class QueueMessageToClient : EventHandlerBase, IHandle<CashFlowScenarioDescriptionChanged>
{
    public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(CashFlowScenarioDescriptionChanged fact)
    {
        var message = new CashFlowScenarioDescriptionChangedMessage(fact.ProjectId, 
            fact.Scenario.Id, 
            fact.Scenario.Description);
        UnitOfWork.QueueMessage(message);
    }
}
