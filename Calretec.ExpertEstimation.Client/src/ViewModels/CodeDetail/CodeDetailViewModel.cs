/*
 * Hosts the code detail grid of one code set and keeps the grid and its properties pane in step
 * through the client event broker. PopulateData reloads the rows from the code provider and puts
 * focus back on the same code id when it still exists. Every focus change publishes focus and
 * selection messages scoped by LockScope. Parent id requests are answered only for this view's
 * lock scope, and updates are acted on only for its code set. The properties pane shares the
 * view's lock scope and is disposed when the view closes.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail
{
    /// <summary>
    /// The codes of one code set (opened with its id) as a tree, read from the code provider and
    /// read again when the code set changes; it gives its actions the code set's id
    /// (GetParentIdClientRequest) and the focused and selected codes.
    /// </summary>
    [ViewId(ViewIdReference.CodeDetailViewModelViewId)]
    public class CodeDetailViewModel : ViewModel, IHandle<GetParentIdClientRequest>, IHandle<CodeSetUpdatedClientMessage>,
        ISupportPropertiesPane, IHandle<ShowPropertiesPaneClientRequest>
    {
        private readonly ICodeProvider _codeProvider;
        /// <summary>
        /// Backing field that PopulateData reads to find the previously focused code after a
        /// reload.
        /// </summary>
        private CodeViewModel _focusedItem;

        public CodeDetailViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICodeProvider codeProvider, Guid codeSetId, CodeDetailPropertiesViewModel.Factory propertiesViewModelFactory = null)
            : base(clientEventBroker, securityProvider)
        {
            _codeProvider = codeProvider;
            CodeSetId = codeSetId;
            // With no factory the pane is null, and every later use goes through ?. so the view
            // still works without a properties pane.
            CodePropertiesViewModel = propertiesViewModelFactory?.Invoke(LockScope);
            Items = new BindableCollectionEx<CodeViewModel>();
        }

        public Guid CodeSetId { get; }

        public BindableCollectionEx<CodeViewModel> Items { get; }

        public CodeDetailPropertiesViewModel CodePropertiesViewModel { get; }

        public IPropertiesPaneViewModel PropertiesViewModel => CodePropertiesViewModel;

        public CodeViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // The focused code is also the whole selection: one item, or none when focus is
                // cleared.
                var selected = value == null ? Array.Empty<CodeViewModel>() : new[] { value };
                // Both messages carry LockScope so they can be matched to this view. They are
                // published on every set, even when the value is unchanged.
                ClientEventBroker.PublishClientMessage(new FocusedItemChangedClientMessage<CodeViewModel>(LockScope, value));
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<CodeViewModel>(LockScope, selected, value) { AllItems = Items });
            }
        }

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            // Keeps the pane on the same lock scope as the view.
            CodePropertiesViewModel?.SetLockScope(lockScope);
        }

        public override void PopulateData()
        {
            // If the code set is not found, the grid is emptied and DisplayName keeps its previous
            // value.
            if (_codeProvider.TryGetCodeSet(CodeSetId, out var codeSet))
            {
                DisplayName = $"{codeSet.Name} - Codes";
                // New row view models replace all the old ones, so lock states set on the old rows
                // are not carried over.
                Items.ReplaceWith(codeSet.Items.Select(code => new CodeViewModel(code)).ToArray());
            }
            else
            {
                Items.ReplaceWith(new CodeViewModel[0]);
            }

            // After a reload, the code with the old focused id is focused again. If it is gone, or
            // nothing was focused, the first row is focused, and with no rows focus becomes null.
            // Setting FocusedItem here also publishes the focus and selection messages.
            FocusedItem = Items.FirstOrDefault(code => code.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(GetParentIdClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // Setting IsHandled tells the requester that an answer was given; a request from
            // another scope is left for other handlers.
            message.Id = CodeSetId;
            message.IsHandled = true;
        }

        public void Handle(CodeSetUpdatedClientMessage message)
        {
            if (message.CodeSetId == CodeSetId)
            {
                // A full reload brings the rows, the title and the focus in line with the changed
                // code set.
                PopulateData();
            }
        }

        public void Handle(ShowPropertiesPaneClientRequest message)
        {
            CodePropertiesViewModel?.DisplayPropertiesPane();
            // The request is marked handled even when there is no pane to show.
            message.IsHandled = true;
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (close)
            {
                // Only a close disposes the pane; a deactivation without closing keeps it.
                CodePropertiesViewModel?.Dispose();
            }
        }
    }
}
