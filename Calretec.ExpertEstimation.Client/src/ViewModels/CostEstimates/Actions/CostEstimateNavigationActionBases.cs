/*
 * Abstract ribbon action bases for the cost estimate screen that lead away from or around the
 * estimate: the resource explorer filtered to the selected lines, the properties pane, the next or
 * previous estimate, and the grid's default layout. Actions that depend on the selection keep the
 * lines from the latest SelectionChangedClientMessage of their own LockScope. They then call
 * NotifyCanExecuteChanged so that CanExecuteFailedReasons is read again. The other actions talk to
 * the estimate's screen only through client requests published on the event broker, each tagged
 * with LockScope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Resources;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Opens the resource explorer filtered to the resources of the selected lines.
    /// </summary>
    public abstract class GoToResourceActionBase : ReadyAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<CostEstimateLineViewModel>>
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly IContextualViewActivator<ResourceExplorerResourceFilterActivationContext> _viewActivator;
        /// <summary>
        /// Starts as an empty array so SelectedResourceIds yields nothing before the first
        /// selection message arrives. Each message replaces it whole, so it is never null.
        /// </summary>
        private CostEstimateLineViewModel[] _selectedLines = Array.Empty<CostEstimateLineViewModel>();

        protected GoToResourceActionBase(ISecurityProvider securityProvider, IResourceProvider resourceProvider,
            IContextualViewActivator<ResourceExplorerResourceFilterActivationContext> viewActivator,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            _resourceProvider = resourceProvider;
            _viewActivator = viewActivator;
        }

        /// <summary>
        /// Recomputed on every read. It keeps only lines whose ResourceId is set and known to the
        /// resource provider, then removes duplicates. Example: lines with resource A, resource A,
        /// no resource and an unknown resource B give [A].
        /// </summary>
        private Guid[] SelectedResourceIds => _selectedLines
            .Where(l => l.ResourceId.HasValue && _resourceProvider.TryGetResourceModel(l.ResourceId.Value, out _))
            .Select(l => l.ResourceId.Value)
            .Distinct()
            .ToArray();

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // One reason covers both an empty selection and lines that have no known resource,
                // because either leaves SelectedResourceIds empty.
                if (SelectedResourceIds.Length == 0)
                {
                    yield return "No selected line has a resource.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<CostEstimateLineViewModel> message)
        {
            // Messages from other lock scopes are dropped, so selecting lines in another open
            // estimate does not change this action.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // Null entries are removed here so that the SelectedResourceIds query can read
            // ResourceId on each line without a null check.
            _selectedLines = message.SelectedItems.Where(l => l != null).ToArray();
            NotifyCanExecuteChanged();
        }

        public override void OnExecute()
        {
            // Read once, because every access to SelectedResourceIds filters the lines again. The
            // length check keeps the explorer closed when no resource resolves at execution time.
            var resourceIds = SelectedResourceIds;
            if (resourceIds.Length > 0)
            {
                _viewActivator.Activate(new ResourceExplorerResourceFilterActivationContext(resourceIds), utiliseExistingView: true);
            }
        }
    }

    /// <summary>
    /// Shows the properties pane of the cost estimate.
    /// </summary>
    public abstract class OpenCostEstimatePropertiesPaneActionBase : ReadyAwareDirectActionBase
    {
        private readonly IClientEventBroker _clientEventBroker;

        protected OpenCostEstimatePropertiesPaneActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            // The request carries LockScope, so it is tied to this estimate's screen.
            _clientEventBroker.PublishClientRequest(new ShowCostEstimatePropertiesPaneClientRequest(LockScope));
        }
    }

    /// <summary>
    /// Moves the cost estimate screen to the estimate of the next or previous schedule item,
    /// edited or not (the screen asks about unsaved changes as on close).
    /// </summary>
    public abstract class AdjacentCostEstimateActionBase : ReadOnlyAwareDirectActionBase
    {
        private readonly IClientEventBroker _clientEventBroker;

        protected AdjacentCostEstimateActionBase(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Set only by the two subclasses below: true for next, false for previous. It chooses both
        /// the question asked in HasAdjacentCostEstimate and the direction sent by OnExecute.
        /// </summary>
        protected abstract bool MoveToNext { get; }

        /// <summary>
        /// Moving between estimates does not edit this one, so the action stays available on a
        /// read-only estimate.
        /// </summary>
        public override bool CanExecuteWhenItemIsReadOnly => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (!HasAdjacentCostEstimate())
                {
                    yield return MoveToNext ? "There is no next cost estimate." : "There is no previous cost estimate.";
                }
            }
        }

        /// <summary>
        /// Asks the screen synchronously. The request object is published, then its HasNext or
        /// HasPrevious flag is read back, so the answer depends on a handler setting that flag
        /// during the publish call.
        /// </summary>
        private bool HasAdjacentCostEstimate()
        {
            if (MoveToNext)
            {
                var hasNext = new HasNextCostEstimateClientRequest(LockScope);
                _clientEventBroker.PublishClientRequest(hasNext, false);
                return hasNext.HasNext;
            }

            var hasPrevious = new HasPreviousCostEstimateClientRequest(LockScope);
            _clientEventBroker.PublishClientRequest(hasPrevious, false);
            return hasPrevious.HasPrevious;
        }

        public override void OnExecute()
        {
            // Only the direction goes in the request; any unsaved-changes prompt and the move
            // itself are left to the screen.
            _clientEventBroker.PublishClientRequest(new MoveToAdjacentCostEstimateClientRequest(LockScope, MoveToNext));
        }
    }

    public abstract class NextCostEstimateActionBase : AdjacentCostEstimateActionBase
    {
        protected NextCostEstimateActionBase(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker,
            IProductEditionProvider productEditionProvider) : base(securityProvider, clientEventBroker, productEditionProvider)
        {
        }

        protected override bool MoveToNext => true;
    }

    public abstract class PreviousCostEstimateActionBase : AdjacentCostEstimateActionBase
    {
        protected PreviousCostEstimateActionBase(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker,
            IProductEditionProvider productEditionProvider) : base(securityProvider, clientEventBroker, productEditionProvider)
        {
        }

        protected override bool MoveToNext => false;
    }

    /// <summary>
    /// Restores the default layout of the cost estimate grid.
    /// </summary>
    public abstract class CostEstimateRestoreLayoutActionBase : RestoreLayoutActionBase
    {
        protected CostEstimateRestoreLayoutActionBase(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
        {
        }
    }
}
