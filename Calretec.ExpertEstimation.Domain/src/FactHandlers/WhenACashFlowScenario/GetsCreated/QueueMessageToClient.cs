/*
 * Queues a client message holding the project id and a CashFlowScenarioDto built from the newly
 * created scenario. Clients therefore receive the whole scenario, rather than the single fields
 * that the change handlers send.
 */
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.GetsCreated;

public class QueueMessageToClient : EventHandlerBase, IHandle<CashFlowScenarioCreated>
{
    public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(CashFlowScenarioCreated fact)
    {
        var message = new CashFlowScenarioCreatedMessage(fact.ProjectId,
            new CashFlowScenarioDto(fact.Scenario));

        UnitOfWork.QueueMessage(message);
    }
}
