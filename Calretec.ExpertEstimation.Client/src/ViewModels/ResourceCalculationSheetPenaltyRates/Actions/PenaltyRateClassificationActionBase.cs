/*
 * Shared base class for the add and remove penalty rate actions. It holds the client event broker
 * and uses it in GetLineItems, which publishes a GetLineItemsClientRequest scoped by LockScope and
 * returns the collection that the handler puts on the request. Derived actions then add to or
 * remove from that returned collection. It also adds one more reason, after the inherited ones,
 * that blocks execution while the grid is being edited.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    public abstract class PenaltyRateClassificationActionBase : IsEditingAwareDirectActionBase
    {
        private IClientEventBroker _clientEventBroker;

        protected PenaltyRateClassificationActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker
        {
            get => _clientEventBroker;
            private set
            {
                // Assigning the same broker again does not raise a change notification.
                if (_clientEventBroker == value) return;
                _clientEventBroker = value;
                NotifyOfPropertyChange(nameof(ClientEventBroker));
            }
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                    yield return reason;
                // This reason is added after any reasons from the base class, so callers receive
                // the inherited reasons first.
                if (RibbonActionStateContext.TheGridIsBeingEdited)
                    yield return Properties.Resources.CantRemovePenaltyRateClassificationsWhileEditing;
            }
        }

        protected BindableCollectionEx<PenaltyRateClassificationViewModel> GetLineItems()
        {
            // The request carries LockScope so that the answering handler can supply the line
            // items for this action's scope.
            var request = new GetLineItemsClientRequest<PenaltyRateClassificationViewModel>(LockScope);
            ClientEventBroker.PublishClientRequest(request);
            // Items is read as soon as the publish call returns. This relies on the request having
            // been answered by that point.
            return request.Items;
        }

    }
}
