/*
 * Handles a change of cash flow scenario options by queuing a client message on the unit of work
 * that carries the project id, the scenario id and the options taken from a DTO built from the
 * changed scenario.
 */
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACashFlowScenario.UpdatesOptions
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<CashFlowScenarioOptionsChanged>
    {
        public QueueMessageToClient(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(CashFlowScenarioOptionsChanged fact)
        {
            var dto = new CashFlowScenarioDto(fact.Scenario);
            var msg = new CashFlowScenarioOptionsChangedMessage(fact.ProjectId, fact.Scenario.Id, dto.ScenarioOptions);
            UnitOfWork.QueueMessage(msg);
        }
    }
}
