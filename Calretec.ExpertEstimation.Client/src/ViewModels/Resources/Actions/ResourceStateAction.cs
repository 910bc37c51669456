/*
 * Keeps the latest selection from selection-change messages and builds one reversible update of
 * the State field from it. CanExecuteFailedReasons and BuildOperation both filter through
 * ResourcesToChange, so the button is disabled exactly when the selection holds nothing that would
 * change. TargetState and ForGroupResources come from the subclass.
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
    /// Base of the ribbon buttons that set the selected resources to one state. Only resources of
    /// the kind the action is for (group resources or not) that are in another state change.
    /// </summary>
    public abstract class ResourceStateAction : ReadOnlyAwareReversibleActionBase, IButtonAction,
        IHandle<SelectionChangedClientMessage<ResourceItemViewModel>>
    {
        private readonly UpdateResourceOperationBuilder.Factory _updateResourceOperationBuilderFactory;
        /// <summary>
        /// Starts empty rather than null so the filters work before the first selection message.
        /// </summary>
        private ResourceItemViewModel[] _selectedResources = new ResourceItemViewModel[0];

        protected ResourceStateAction(UpdateResourceOperationBuilder.Factory updateResourceOperationBuilderFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _updateResourceOperationBuilderFactory = updateResourceOperationBuilderFactory;
        }

        protected abstract ResourceState TargetState { get; }

        protected abstract bool ForGroupResources { get; }

        /// <summary>
        /// Re-evaluated on every read against the current selection; with ForGroupResources false,
        /// a selected group resource is skipped even if its state differs.
        /// </summary>
        private IEnumerable<ResourceItemViewModel> ResourcesToChange =>
            _selectedResources.Where(r => r.IsGroupResource == ForGroupResources && r.State != TargetState);

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                // Reasons from the base class come first, then the selection reason.
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (!ResourcesToChange.Any())
                {
                    yield return Properties.Resources.NoItemSelectedErrorMessage;
                }
            }
        }

        public override IReversibleOperation BuildOperation()
        {
            var builder = _updateResourceOperationBuilderFactory();
            foreach (var resource in ResourcesToChange)
            {
                // The old state goes in with the new one, which gives the builder both sides of
                // the change.
                builder.AddChange(resource.Id, ResourceFields.State, resource.State, TargetState);
            }

            // Stop is returned when no change was added.
            return builder.HasChanges ? builder.GetOperation(LockScope) : ReversibleOperationBase.Stop;
        }

        public void Handle(SelectionChangedClientMessage<ResourceItemViewModel> clientMessage)
        {
            // A null list from the message is stored as empty, then can-execute is re-raised for
            // the new selection.
            _selectedResources = clientMessage.SelectedItems ?? new ResourceItemViewModel[0];
            NotifyCanExecuteChanged();
        }
    }
}
