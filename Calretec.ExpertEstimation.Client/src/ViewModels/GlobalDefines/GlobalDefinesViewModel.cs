/*
 * Keeps a name-sorted list of row view models in step with the global defines provider and ties
 * the focused row to a selection broadcast. PopulateData rebuilds Items and then re-focuses the
 * previously focused define by Id, so the FocusedItem setter runs after every rebuild and
 * publishes a SelectionChangedClientMessage that carries the whole Items list. A request for the
 * rows over the broker gets an array snapshot of Items. An InitializeWithClientMessage for this
 * view's LockScope can move focus to a define matched by name among the current rows.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines
{
    /// <summary>
    /// The global defines of the open project, one row each, from the global defines provider; the
    /// focused row is published as the selection (the copy action copies it). The rows are read
    /// again when the provider reports changed defines. Opened for a define (Go To Definition), it
    /// focuses that define.
    /// </summary>
    [ViewId(ViewIdReference.GlobalDefinesViewModelViewId)]
    public class GlobalDefinesViewModel : ViewModel, IAmASingleInstance, IHaveActivationContext,
        IHandle<GetGlobalDefinesViewModelsClientRequest>,
        IHandle<GlobalDefinesUpdatedClientMessage>,
        IHandle<InitializeWithClientMessage>
    {
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        /// <summary>
        /// Still holds the old row while PopulateData runs, which is how focus carries across a
        /// reload.
        /// </summary>
        private GlobalDefineViewModel _focusedItem;

        public GlobalDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IGlobalDefinesProvider globalDefinesProvider, IActivationContext activationContext = null)
            : base(clientEventBroker, securityProvider)
        {
            _globalDefinesProvider = globalDefinesProvider;
            // Optional here; an InitializeWithClientMessage for this scope replaces it later.
            ActivationContext = activationContext;
            DisplayName = "Global Defines";
        }

        public IActivationContext ActivationContext { get; private set; }

        public BindableCollectionEx<GlobalDefineViewModel> Items { get; } = new BindableCollectionEx<GlobalDefineViewModel>();

        public GlobalDefineViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // The message is published on every assignment, even when the value is unchanged;
                // a null value publishes an empty selection with a null focused item.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<GlobalDefineViewModel>(LockScope,
                    value == null ? Array.Empty<GlobalDefineViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // OfType skips entries that are null or not GlobalDefineDataModel. The collection is
            // replaced with one materialized array.
            Items.ReplaceWith(_globalDefinesProvider.Defines.OfType<GlobalDefineDataModel>()
                .OrderBy(d => d.Name)
                .Select(d => new GlobalDefineViewModel(d))
                .ToArray());
            // Example: if define B was focused and still exists after the reload, the new row with
            // B's Id is focused. If B is gone, the first row by name is focused, and with no rows
            // FocusedItem becomes null.
            FocusedItem = Items.FirstOrDefault(d => d.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            PopulateData();
        }

        public void Handle(GetGlobalDefinesViewModelsClientRequest message)
        {
            // An array copy, so later ReplaceWith calls do not change what the requester received.
            message.GlobalDefineViewModels = Items.ToArray();
            message.IsHandled = true;
        }

        public void Handle(GlobalDefinesUpdatedClientMessage message)
        {
            // The rebuild is marshalled to the UI thread because it replaces the bound Items
            // collection and publishes a selection.
            Execute.OnUIThread(PopulateData);
        }

        public void Handle(InitializeWithClientMessage message)
        {
            // Messages for other scopes are ignored, so only the instance whose LockScope matches
            // takes the activation context.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            ActivationContext = message.ActivationContext;
            if (ActivationContext is IHighlightByNameActivationContext context)
            {
                // Name match ignores case. If nothing matches, the current focus is assigned
                // again, which republishes the selection.
                FocusedItem = Items.FirstOrDefault(d => string.Equals(d.Name, context.Name, StringComparison.OrdinalIgnoreCase)) ?? FocusedItem;
            }
        }
    }
}
