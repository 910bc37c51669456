/*
 * Lists the project's cash flow scenarios and publishes the focused one as this screen's
 * selection. Items is the provider's own collection, so changes made there show in the list
 * without a reload. PopulateData chooses the first focus and marks the screen ready.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarios
{
    /// <summary>
    /// The project's cash flow scenarios, as the cash flow scenario provider holds them; the
    /// focused scenario is the selection its options and overhead cost scheduling actions open.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.CashFlowGroup), "Cash Flow Scenarios", 10, "CF", "Open the cash flow scenarios of the project.")]
    [ViewId(ViewIdReference.CashFlowScenarioListViewModelViewId)]
    public class CashFlowScenarioListViewModel : ViewModel
    {
        private readonly ICashFlowScenarioProvider _cashFlowScenarioProvider;
        private CashFlowScenarioModel _focusedItem;

        public CashFlowScenarioListViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICashFlowScenarioProvider cashFlowScenarioProvider)
            : base(clientEventBroker, securityProvider)
        {
            _cashFlowScenarioProvider = cashFlowScenarioProvider;
            DisplayName = "Cash Flow Scenarios";
        }

        public BindableCollectionEx<CashFlowScenarioModel> Items => _cashFlowScenarioProvider.Items;

        public CashFlowScenarioModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                // There is no equality check: every assignment, even of the same scenario,
                // republishes the selection message.
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<CashFlowScenarioModel>(LockScope,
                    value == null ? Array.Empty<CashFlowScenarioModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // Focus goes to the active scenario, or else to the first one. With no scenarios it is
            // null and an empty selection is published.
            FocusedItem = Items.FirstOrDefault(scenario => scenario.IsActive) ?? Items.FirstOrDefault();
            IsReady = true;
        }
    }
}
