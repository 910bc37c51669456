/*
 * Lets the user pick a resource in a modal search and assign it to the focused cost estimate line.
 * Handle keeps the target line current from selection messages in this action's own lock scope,
 * and CanExecuteFailedReasons adds a reason while no line is known. OnExecute opens the search
 * seeded with the line's resource name and starts its first search. It then checks local locks on
 * the chosen resource and publishes a request, in the same scope, to set it on the line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Searches the resources (starting from the focused line's resource name) and gives the
    /// focused line the resource the user accepts; only while the estimate is edited. A resource
    /// locked by another screen is refused.
    /// </summary>
    [RibbonCaption("Resource Search")]
    [RibbonKeyTip("RS")]
    [RibbonGlyph("Search")]
    [RibbonToolTip("Search for a resource and use it on the focused line.")]
    public abstract class ResourceSearchActionBase : IsEditingAwareDirectActionBase, IButtonAction,
        IHandle<SelectionChangedClientMessage<CostEstimateLineViewModel>>
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly ILockManager _lockManager;
        private readonly ResourceSearchViewModel.Factory _resourceSearchViewModelFactory;
        /// <summary>
        /// The line the next execution acts on. It is set only by Handle, and stays null until a
        /// selection arrives in this scope or when a selection holds no focused or non-null item.
        /// </summary>
        private CostEstimateLineViewModel _line;

        protected ResourceSearchActionBase(IClientEventBroker clientEventBroker, IModalDialogProvider modalDialogProvider,
            ILockManager lockManager, ResourceSearchViewModel.Factory resourceSearchViewModelFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            _modalDialogProvider = modalDialogProvider;
            _lockManager = lockManager;
            _resourceSearchViewModelFactory = resourceSearchViewModelFactory;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected override bool OnlyExecutesWhenInEditMode => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (_line == null)
                {
                    yield return "No cost estimate line is focused.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<CostEstimateLineViewModel> message)
        {
            // Selection messages from other screens pass through the same broker, so messages from
            // other scopes are ignored to keep this action tied to its own estimate.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // The focused item wins; otherwise the first non-null selected item is used. For
            // example, no focus with a selection of [null, A, B] gives A, and an empty selection
            // gives null, which disables the action.
            _line = message.FocusedItem ?? message.SelectedItems.FirstOrDefault(l => l != null);
            NotifyCanExecuteChanged();
        }

        public override void OnExecute()
        {
            // Reads the field once, so the whole execution works on one line even if a selection
            // message replaces it.
            var line = _line;
            if (line == null)
            {
                return;
            }

            // A null resource name becomes empty search text.
            var search = _resourceSearchViewModelFactory(line.ResourceName ?? string.Empty);
            // The popup does not search while it is built: this runs the first search for the line's resource name.
            ClientEventBroker.PublishClientMessage(new TriggerResourceSearchClientMessage());
            // ShowModal returns a nullable bool. Only an explicit true with a selected resource
            // goes on; a cancelled or closed dialog, or no selection, ends without a message.
            if (_modalDialogProvider.ShowModal(search) != true || search.SelectedResource == null)
            {
                return;
            }

            var resourceId = search.SelectedResource.Id;
            // A non-null result means the resource is locked by another scope. The user is warned,
            // and the line keeps its resource.
            if (_lockManager.CheckLocalLocks(resourceId, LockScope) != null)
            {
                Alert.OfWarning("Resource Search", $"The resource {search.SelectedResource.Name} is being edited elsewhere.");
                return;
            }

            // The request carries the scope, the line id and the resource id; the change itself is
            // made by whoever handles it.
            ClientEventBroker.PublishClientRequest(new SetCostEstimateLineResourceClientRequest(LockScope, line.Id, resourceId));
        }
    }
}
