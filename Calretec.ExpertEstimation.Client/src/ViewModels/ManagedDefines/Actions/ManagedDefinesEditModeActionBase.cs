/*
 * Holds the state shared by managed define row actions. It keeps the current selection, updated
 * from selection-changed messages of the action's own lock scope. It can fetch all rows of that
 * screen by publishing a client request. Edit-mode gating comes from the base through
 * OnlyExecutesWhenInEditMode, and CanExecuteFailedReasons adds an empty-selection reason that
 * derived actions extend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Shared part of the managed define actions that change rows: they run only while the grid
    /// is being edited and work on the rows selected in it.
    /// </summary>
    public abstract class ManagedDefinesEditModeActionBase : IsEditingAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<ManagedDefineViewModel>>
    {
        protected ManagedDefinesEditModeActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// Starts as an empty array rather than null, so Length and FirstOrDefault work before any
        /// selection message arrives. Each accepted message replaces it as a whole.
        /// </summary>
        protected ManagedDefineViewModel[] SelectedItems { get; private set; } = Array.Empty<ManagedDefineViewModel>();

        protected override bool OnlyExecutesWhenInEditMode => true;

        /// <summary>
        /// Whether the action needs selected rows to run.
        /// </summary>
        protected virtual bool RequiresSelection => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // A derived action that works without rows can override RequiresSelection to false
                // and so skip this reason.
                if (RequiresSelection && SelectedItems.Length == 0)
                {
                    yield return "No managed define is selected.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<ManagedDefineViewModel> message)
        {
            // Messages carrying another scope id are ignored, so the action follows only the grid
            // of its own lock scope.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // Null entries are dropped, so SelectedItems never holds nulls.
            // NotifyCanExecuteChanged then re-evaluates the action against the new selection
            // count.
            SelectedItems = message.SelectedItems.Where(i => i != null).ToArray();
            NotifyCanExecuteChanged();
        }

        /// <summary>
        /// The rows of the managed defines screen of this lock scope.
        /// </summary>
        protected BindableCollectionEx<ManagedDefineViewModel> GetItems()
        {
            var request = new ManagedDefinesClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);
            // Items is filled by whatever handles the request. If it stays null, an empty
            // collection is returned, so callers need no null check.
            return request.Items ?? new BindableCollectionEx<ManagedDefineViewModel>();
        }
    }
}
