/*
 * Ribbon action that opens the overhead-cost quantities-over-time view for the one cash-flow
 * scenario currently selected. Selection changes arrive through Handle, which stores the selected
 * scenarios and asks for the action's availability to be re-checked. CanExecuteFailedReasons reads
 * that stored selection to explain why the action is blocked. OnExecute publishes a view request
 * to the client event broker carrying the first selected scenario.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CashFlow.QuantitiesOverTime;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarios.Actions
{
    [RibbonOwnerViewId("6713C408-37FD-4CAE-BFEF-977BC3E07542")]
    [RibbonGroup(RibbonGroup.CashFlowScenario, 9)]
    [Privilege(typeof(ViewCashFlowQuantitiesOverTimePrivilege))]
    [RibbonCaption("Overhead Cost Scheduling")]
    [RibbonKeyTip("K")]
    [RibbonGlyph("OverheadCostScheduling")]
    [RibbonToolTip("Displays the Overhead Cost items to be scheduled.")]
    [Shortcut(System.Windows.Input.ModifierKeys.Control, System.Windows.Input.Key.K, false)]
    // ReSharper disable once UnusedMember.Global
    public class ViewOverheadCostSchedulingAction : ReadyAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<CashFlowScenarioModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// Holds the latest selection from Handle; it stays null until the first selection message
        /// arrives.
        /// </summary>
        private CashFlowScenarioModel[] _selectedItems;

        public ViewOverheadCostSchedulingAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Yields every base reason first, then at most one selection reason, checked in order:
        /// nothing selected, more than one selected, or wrong calculation method. For example,
        /// selecting two scenarios yields only the one-scenario message, whatever their methods
        /// are.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var item in base.CanExecuteFailedReasons)
                {
                    yield return item;
                }

                // IsNullOrEmpty also covers the null field before any selection message, so this
                // getter does not depend on Handle having run.
                if (_selectedItems.IsNullOrEmpty())
                {
                    yield return Client.Properties.Resources.NoItemSelectedErrorMessage;
                }
                else if (_selectedItems.Length > 1)
                {
                    yield return Client.Properties.Resources.CanOnlyViewActivitiesForOneScenario;
                }
                else if (_selectedItems?.FirstOrDefault()?.CalculationMethod != CashFlowCalculationMethod.QuantitiesOverTime)
                {
                    yield return Client.Properties.Resources.CannotViewActivitiesScenario;
                }
            }
        }

        public override void OnExecute()
        {
            // When the checks pass there is exactly one selected scenario, so the first one is the
            // whole selection.
            var scenario = _selectedItems.FirstOrDefault();
            if (scenario == null)
            {
                return;
            }

            // The receiving view model gets the scenario under the key "scenario", so that name
            // must match what it reads.
            var request = new ViewClientRequest(typeof(OverheadCostQuantitiesOverTimeViewModel),
                new ViewRequestParameter("scenario", scenario));

            _clientEventBroker.PublishClientRequest(request, true);
        }

        public void Handle(SelectionChangedClientMessage<CashFlowScenarioModel> clientMessage)
        {
            // Replaces the earlier selection with the array from the message.
            _selectedItems = clientMessage.SelectedItems;
            // Availability depends on the selection, so it must be re-evaluated each time the
            // selection changes.
            NotifyCanExecuteChanged(false);
        }
    }
}
