/*
 * Tracks which cost estimate lines are selected in its lock scope and supplies the undoable change
 * that points a line at a newly cloned resource. Selection messages keep SelectedItems current and
 * re-evaluate whether the action can run. GenerateReversibleOperation turns the new resource id
 * into a one-field update of the given line. The update records the line's current resource id, so
 * undoing it restores the old one.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Clones the resource of the selected cost estimate line and points the line at the clone
    /// (undoable: the line gets its old resource back).
    /// </summary>
    public abstract class CloneResourceActionBase : BaseActions.CloneResourceActionBase<CostEstimateLineViewModel>,
        IHandle<SelectionChangedClientMessage<CostEstimateLineViewModel>>
    {
        /// <summary>
        /// Used to make a fresh builder on each GenerateReversibleOperation call.
        /// </summary>
        private readonly UpdateCostEstimateLineOperation.Factory _updateOperationFactory;

        protected CloneResourceActionBase(IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            IModalDialogProvider modalDialogProvider,
            ISecurityProvider securityProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            CriteriaFactory<ResourceCategoryLookupItemViewModel> criteriaFactory,
            CloneResourceViewModel.CloneFactory cloneResourceViewModelFactory,
            UpdateCostEstimateLineOperation.Factory updateOperationFactory,
            IProductEditionProvider productEditionProvider,
            ICostEstimateClientHelperService costEstimateClientHelperService)
            : base(clientEventBroker, resourceProvider, modalDialogProvider, securityProvider, currentProjectInformationProvider,
                criteriaFactory, cloneResourceViewModelFactory, productEditionProvider, costEstimateClientHelperService)
        {
            _updateOperationFactory = updateOperationFactory;
        }

        public void Handle(SelectionChangedClientMessage<CostEstimateLineViewModel> message)
        {
            // Messages from screens of other lock scopes are ignored, so the selection in another
            // open estimate cannot change this action's items.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // Null entries are dropped and the array is replaced as a whole.
            SelectedItems = message.SelectedItems.Where(l => l != null).ToArray();
            // Re-reads whether the action can run now that the selection has changed.
            NotifyCanExecuteChanged();
        }

        protected override IReversibleOperation GenerateReversibleOperation(Guid newResourceId, CostEstimateLineViewModel selectedItem)
        {
            var builder = new UpdateCostEstimateLineOperationBuilder(_updateOperationFactory);
            // Only ResourceId changes; passing the line's current value lets the update be undone
            // back to it.
            builder.AddChange(selectedItem.Id, CostEstimateLineFields.ResourceId, selectedItem.ResourceId, (Guid?)newResourceId);
            // When no change was recorded, no operation is built and Stop is returned instead.
            return builder.HasChanges ? builder.GetOperation(LockScope) : ReversibleOperationBase.Stop;
        }
    }
}
