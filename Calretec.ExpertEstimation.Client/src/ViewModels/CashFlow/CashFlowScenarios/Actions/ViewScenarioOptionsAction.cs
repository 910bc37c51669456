/*
 * Ribbon action that opens the options view for the one cash-flow scenario currently selected.
 * Handle stores each selection change and asks for availability to be re-checked.
 * CanExecuteFailedReasons blocks the action unless exactly one scenario is selected, whatever its
 * calculation method. OnExecute sends a view request carrying that scenario through the client
 * event broker.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CashFlow.CashFlowScenarioOptions;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarios.Actions
{
    [RibbonOwnerViewId("6713C408-37FD-4CAE-BFEF-977BC3E07542")]
    [RibbonGroup(RibbonGroup.CashFlowScenario, 10)]
    [Privilege(typeof(ViewCashFlowScenarioOptionsPrivilege))]
    [RibbonCaption("Cash Flow Scenario Options")]
    [RibbonKeyTip("O")]
    [RibbonGlyph("CashFlowScenarioOptions")]
    [RibbonToolTip("Configure the selected Cash Flow Scenario's Properties.")]
    [Shortcut(System.Windows.Input.ModifierKeys.Control, System.Windows.Input.Key.O, false)]
    // ReSharper disable once UnusedMember.Global
    public class ViewScenarioOptionsAction : ReadyAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<CashFlowScenarioModel>>
    {
        /// <summary>
        /// Holds the latest selection from Handle; it is null until the first message arrives.
        /// </summary>
        private CashFlowScenarioModel[] _selectedItems;
        private readonly IClientEventBroker _clientEventBroker;

        public ViewScenarioOptionsAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Base reasons come first, then at most one selection reason. Zero or null selections give
        /// the no-item message, and two or more give the one-scenario message. Unlike the
        /// overhead-cost action, there is no calculation-method check.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var item in base.CanExecuteFailedReasons)
                {
                    yield return item;
                }

                if (_selectedItems.IsNullOrEmpty())
                {
                    yield return Client.Properties.Resources.NoItemSelectedErrorMessage;
                }
                else if (_selectedItems.Length > 1)
                {
                    yield return Client.Properties.Resources.CanOnlyViewScenarioOptionsForOneScenario;
                }
            }
        }

        public override void OnExecute()
        {
            // With a valid selection this is the only scenario; an empty selection returns without
            // publishing.
            var scenario = _selectedItems.FirstOrDefault();
            if (scenario == null)
            {
                return;
            }

            // The options view model receives the scenario under the key "scenario".
            var request = new ViewClientRequest(typeof(CashFlowScenarioOptionsViewModel),
                new ViewRequestParameter("scenario", scenario));

            _clientEventBroker.PublishClientRequest(request, true);
        }

        public void Handle(SelectionChangedClientMessage<CashFlowScenarioModel> clientMessage)
        {
            // Keeps the message's array as the current selection.
            _selectedItems = clientMessage.SelectedItems;
            // Re-evaluates availability, since the failure reasons above depend on _selectedItems.
            NotifyCanExecuteChanged(false);
        }
    }
}
