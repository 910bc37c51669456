/*
 * Lets the user edit the resource behind a single cost estimate line. The line comes from
 * selection messages of the same lock scope. On execute the resource is resolved again and local
 * locks are checked; a lock held elsewhere ends the action with a warning naming its holder if
 * known. Otherwise a modal dialog builds an update request, which is sent to the resource command
 * service inside PerformRequestWithLocks for that resource id. A cancelled dialog or an edit that
 * changes no field ends without any server call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.Multiuser;
using Calretec.ExpertEstimation.Client.Features.Prorata;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Edits the resource of the focused (else the only selected) line in a dialog and sends the
    /// changed fields to the server while the resource is locked for this screen. A resource
    /// another screen or user holds is refused, naming who holds it.
    /// </summary>
    [RibbonCaption("Edit Resource")]
    [RibbonKeyTip("ER")]
    [RibbonToolTip("Edit the resource used by the selected line.")]
    public abstract class EditResourceActionBase : ReadOnlyAwareDirectActionBase, IButtonAction,
        IHandle<SelectionChangedClientMessage<CostEstimateLineViewModel>>
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly ILockManager _lockManager;
        private readonly IResourceCommandService _resourceCommandService;
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly EditResourceViewModel.Factory _editResourceViewModelFactory;
        /// <summary>
        /// The line chosen by Handle. It is null when nothing is selected, or when several lines
        /// are selected and none is focused; CanExecuteFailedReasons reports that case separately.
        /// </summary>
        private CostEstimateLineViewModel _line;

        protected EditResourceActionBase(IResourceProvider resourceProvider, IModalDialogProvider modalDialogProvider,
            IProrataProcessor prorataProcessor, ILockManager lockManager, IResourceCommandService resourceCommandService,
            IConnectedClientManager connectedClientManager, ISecurityProvider securityProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider, IProductEditionProvider productEditionProvider,
            EditResourceViewModel.Factory editResourceViewModelFactory)
            : base(securityProvider, productEditionProvider)
        {
            _resourceProvider = resourceProvider;
            _modalDialogProvider = modalDialogProvider;
            ProrataProcessor = prorataProcessor;
            _lockManager = lockManager;
            _resourceCommandService = resourceCommandService;
            _connectedClientManager = connectedClientManager;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _editResourceViewModelFactory = editResourceViewModelFactory;
        }

        protected IProrataProcessor ProrataProcessor { get; }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // The two reasons exclude each other: either no line at all, or a line whose
                // resource is missing or unknown to the provider.
                if (_line == null)
                {
                    yield return "No cost estimate line is selected.";
                }
                else if (!_line.ResourceId.HasValue || !_resourceProvider.TryGetResourceModel(_line.ResourceId.Value, out _))
                {
                    yield return "The selected line has no resource.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<CostEstimateLineViewModel> message)
        {
            // Selection in other lock scopes is ignored so that each estimate screen's action
            // follows only its own grid.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // The focused line wins. Without focus, a selection counts only when exactly one line
            // is selected. Example: no focus with two lines selected gives null and disables the
            // action; no focus with one line selected gives that line.
            _line = message.FocusedItem ?? (message.SelectedItems.Length == 1 ? message.SelectedItems[0] : null);
            NotifyCanExecuteChanged();
        }

        public override void OnExecute()
        {
            var resourceId = _line?.ResourceId;
            // Repeats the checks of CanExecuteFailedReasons against the current line and provider.
            // It also stops when the provider reports success but hands back a null model.
            if (!resourceId.HasValue || !_resourceProvider.TryGetResourceModel(resourceId.Value, out var resource) || resource == null)
            {
                return;
            }

            // A non-null result from CheckLocalLocks for this resource and scope stops the edit
            // before the dialog opens.
            var heldLock = _lockManager.CheckLocalLocks(resourceId.Value, LockScope);
            if (heldLock != null)
            {
                // The holder is looked up by the lock's client id. When no connected client
                // matches, the warning leaves out the user and machine.
                var holder = _connectedClientManager.GetClient(heldLock.ClientId);
                Alert.OfWarning("Edit Resource", holder == null
                    ? $"The resource {resource.Name} is being edited elsewhere."
                    : $"The resource {resource.Name} is being edited by {holder.UserName} on {holder.Machine}.");
                return;
            }

            // The project's setting for upper-case resource names is handed to the dialog's view
            // model.
            var viewModel = _editResourceViewModelFactory(resource, _currentProjectInformationProvider.EnforceUpperCaseResourceNames);
            // ShowModal returns a nullable bool. Only true continues, so false or null leaves the
            // resource unchanged.
            if (_modalDialogProvider.ShowModal(viewModel) != true)
            {
                return;
            }

            var update = viewModel.ToUpdateRequest();
            // ResourceFields.None means the dialog changed no field, so no request is sent.
            if (update.Fields == ResourceFields.None)
            {
                return;
            }

            // The server call runs under the lock manager for this scope and the single resource
            // id, and its request holds just this one resource update.
            _lockManager.PerformRequestWithLocks(
                () => _resourceCommandService.Update(new UpdateRequest { LockScope = LockScope, Requests = new List<UpdateResourceRequest> { update } }),
                LockScope, new[] { resourceId.Value });
        }
    }
}
