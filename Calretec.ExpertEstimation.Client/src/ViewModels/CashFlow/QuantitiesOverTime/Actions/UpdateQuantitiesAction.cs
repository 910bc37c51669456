/*
 * Fills the selected quantity cells of a quantities over time screen, working entirely through
 * client requests to the screen of this action's lock scope. It asks that screen for the selected
 * rows and dates and then for its scenario's id. The strategy turns the scenario, rows and dates
 * into update requests. Finally the action asks the screen for its operation handler, so the
 * resulting operation runs in that screen's scope. Any empty step ends the command silently.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.CashFlow;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Operations.UpdateQuantitiesOperation;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Strategies;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Actions
{
    /// <summary>
    /// Ribbon command of a quantities over time screen that fills quantities of the selected cells:
    /// the strategy turns the selection into quantity updates, which run as one undoable operation.
    /// </summary>
    public abstract class UpdateQuantitiesAction<TDataModel> : ReadyAwareDirectActionBase
        where TDataModel : CostScheduleItemDataModel
    {
        private readonly ICashFlowScenarioProvider _cashFlowScenarioProvider;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly Factory _operationFactory;
        private readonly IUpdateQuantitiesRequestGenerationStrategy<TDataModel> _requestGenerationStrategy;

        protected UpdateQuantitiesAction(ISecurityProvider securityProvider, ICashFlowScenarioProvider cashFlowScenarioProvider,
            IClientEventBroker clientEventBroker, Factory operationFactory,
            IUpdateQuantitiesRequestGenerationStrategy<TDataModel> requestGenerationStrategy,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _cashFlowScenarioProvider = cashFlowScenarioProvider;
            _clientEventBroker = clientEventBroker;
            _operationFactory = operationFactory;
            _requestGenerationStrategy = requestGenerationStrategy;
        }

        public override void OnExecute()
        {
            var selection = new QuantitiesOverTimeSelectionClientRequest<TDataModel>(LockScope);
            _clientEventBroker.PublishClientRequest(selection, false);
            // Both are needed: rows without date cells, or date cells without rows, leave nothing
            // to fill.
            if (!selection.SelectedItems.Any() || !selection.SelectedDates.Any())
            {
                return;
            }

            // The screen's scope answers with the id of the scenario it shows.
            var scenarioRequest = new GetParentIdClientRequest(LockScope);
            _clientEventBroker.PublishClientRequest(scenarioRequest, true);
            // When no provider scenario has the reported id, the active scenario is used; when
            // there is neither, nothing happens.
            var scenario = _cashFlowScenarioProvider.Items.FirstOrDefault(s => s.Id == scenarioRequest.Id)
                           ?? _cashFlowScenarioProvider.GetActiveCashFlowScenario();
            if (scenario == null)
            {
                return;
            }

            var requests = _requestGenerationStrategy.GenerateRequests(scenario, selection.SelectedItems, selection.SelectedDates);
            // No requests means there is nothing to send, so no operation is created.
            if (!requests.Any())
            {
                return;
            }

            var operationHandlerRequest = new OperationHandlerClientRequest(LockScope);
            _clientEventBroker.PublishClientRequest(operationHandlerRequest, true);
            // The operation is built with this lock scope and executed by the handler the screen
            // supplied, so the whole fill runs as a single operation there.
            operationHandlerRequest.OperationHandler.Execute(_operationFactory(LockScope, requests));
        }
    }
}
