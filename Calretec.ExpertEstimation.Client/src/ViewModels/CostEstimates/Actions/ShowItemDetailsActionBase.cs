/*
 * Keeps a ribbon check button in step with an item details pane that the screen owns.
 * Re-evaluation and execution both publish ShowItemDetailsClientRequest for the action's LockScope
 * and read IsHandled and IsShown back from it. A null wish only queries the pane, while a bool
 * asks the screen to set it. The field _isChecked caches the last known pane state between those
 * requests.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Toggle that shows or hides the item details pane beside the cost estimate grid; it only
    /// changes the layout, so it runs on read-only estimates too.
    /// </summary>
    [RibbonCaption("Item Details")]
    [RibbonKeyTip("ID")]
    [RibbonToolTip("Show or hide the details of the item this cost estimate belongs to.")]
    public abstract class ShowItemDetailsActionBase : ReadyAwareDirectActionBase, ICheckButtonAction
    {
        /// <summary>
        /// Starts false until a handled request reports the pane as shown.
        /// </summary>
        private bool _isChecked;

        protected ShowItemDetailsActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // An unchanged value raises no PropertyChanged, so a re-evaluation that finds the
                // pane unchanged leaves bindings untouched.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                NotifyOfPropertyChange();
            }
        }

        protected override CustomReevaluationResult PerformCustomReevaluation(IRibbonActionStateContext ribbonActionStateContextPreviousState)
        {
            // The pane state belongs to the screen (its user settings): read it when the ribbon re-evaluates.
            var request = new ShowItemDetailsClientRequest(LockScope, null);
            ClientEventBroker.PublishClientRequest(request, false);
            // Only a handled request counts; with no handler the cache stays as it was and no
            // change is reported. Example: cache false, handler reports IsShown true, so changed
            // is true and IsChecked becomes true.
            var changed = request.IsHandled && request.IsShown != _isChecked;
            if (changed)
            {
                IsChecked = request.IsShown;
            }

            return new CustomReevaluationResult { ReevaluationResult = changed };
        }

        public override void OnExecute()
        {
            // Asks for the opposite of the cached state.
            var request = new ShowItemDetailsClientRequest(LockScope, !_isChecked);
            ClientEventBroker.PublishClientRequest(request, false);
            // If nobody handles the request, the button still flips locally. Example: cache true
            // and request unhandled, so IsChecked becomes false.
            IsChecked = request.IsHandled ? request.IsShown : !_isChecked;
        }
    }
}
