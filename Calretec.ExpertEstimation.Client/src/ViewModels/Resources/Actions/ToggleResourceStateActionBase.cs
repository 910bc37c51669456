/*
 * Keeps the latest selection from selection-change messages and builds one reversible update of
 * each selected resource's State field, with the new value asked of the subclass per resource.
 * Unlike ResourceStateAction there is no filter by group kind or current state: any non-empty
 * selection enables the action, and BuildOperation returns Stop only when the builder reports no
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions
{
    /// <summary>
    /// Base of the shortcut actions that toggle the state of each selected resource; the subclass
    /// picks the state each resource goes to.
    /// </summary>
    public abstract class ToggleResourceStateActionBase : ReadOnlyAwareReversibleActionBase, IButtonAction,
        IHandle<SelectionChangedClientMessage<ResourceItemViewModel>>
    {
        private readonly UpdateResourceOperationBuilder.Factory _updateResourceOperationBuilderFactory;
        /// <summary>
        /// Starts empty so the Any check and the loop work before any selection arrives.
        /// </summary>
        private ResourceItemViewModel[] _selectedResources = new ResourceItemViewModel[0];

        protected ToggleResourceStateActionBase(UpdateResourceOperationBuilder.Factory updateResourceOperationBuilderFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _updateResourceOperationBuilderFactory = updateResourceOperationBuilderFactory;
        }

        /// <summary>
        /// Called once per selected resource when the operation is built, with the resource, so the
        /// result can depend on its current State.
        /// </summary>
        protected abstract ResourceState TargetState(ResourceItemViewModel model);

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (!_selectedResources.Any())
                {
                    yield return Properties.Resources.NoItemSelectedErrorMessage;
                }
            }
        }

        public override IReversibleOperation BuildOperation()
        {
            var builder = _updateResourceOperationBuilderFactory();
            foreach (var resource in _selectedResources)
            {
                // Every selected resource is passed to the builder with its old and new state.
                builder.AddChange(resource.Id, ResourceFields.State, resource.State, TargetState(resource));
            }

            // Stop stands for no operation when nothing changed.
            return builder.HasChanges ? builder.GetOperation(LockScope) : ReversibleOperationBase.Stop;
        }

        public void Handle(SelectionChangedClientMessage<ResourceItemViewModel> clientMessage)
        {
            // A null selection is stored as empty, then can-execute is re-raised.
            _selectedResources = clientMessage.SelectedItems ?? new ResourceItemViewModel[0];
            NotifyCanExecuteChanged();
        }
    }
}
