using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Shared part of the cost estimate actions that change the selected lines: the estimate is
    /// saved as a whole, so they run only while it is being edited. Changes go through the
    /// screen's operation handler so they can be undone.
    /// </summary>
    public abstract class CostEstimateLinesActionBase : IsEditingAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<CostEstimateLineViewModel>>
    {
        protected CostEstimateLinesActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// Starts empty rather than null, so comparisons work before the first selection message.
        /// </summary>
        protected CostEstimateLineViewModel[] SelectedLines { get; private set; } = Array.Empty<CostEstimateLineViewModel>();

        protected override bool OnlyExecutesWhenInEditMode => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (SelectedLines.Length == 0)
                {
                    yield return "No cost estimate line is selected.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<CostEstimateLineViewModel> message)
        {
            if (message.ScopeId != LockScope || SelectedLines.SequenceEqual(message.SelectedItems))
            {
                return;
            }

            SelectedLines = message.SelectedItems.Where(l => l != null).ToArray();
            NotifyCanExecuteChanged();
            OnSelectionChanged();
        }

        protected virtual void OnSelectionChanged()
        {
        }

        /// <summary>
        /// Runs the operation through the undo history of the screen of this lock scope.
        /// </summary>
        protected ReversibleOperationResult ExecuteOperation(IReversibleOperation operation)
        {
            // The handler is read from the request only after the request has been published.
            var request = new OperationHandlerClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);
            return request.OperationHandler.Execute(operation);
        }
    }
}
