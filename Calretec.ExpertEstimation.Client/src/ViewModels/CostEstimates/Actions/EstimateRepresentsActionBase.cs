using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Shows and chooses whether the estimate represents its item's total or its rate; choosing
    /// another value than the estimate's runs the undoable EstimateRepresentsOperation while the
    /// estimate is edited.
    /// </summary>
    [RibbonCaption("Estimate Represents")]
    [RibbonKeyTip("ER")]
    [RibbonToolTip("Choose whether the cost estimate represents the item's total or its rate.")]
    public abstract class EstimateRepresentsActionBase : IsEditingAwareReversibleActionBase, IComboboxButtonAction,
        IHandle<UndoRedoChangedClientMessage>
    {
        private readonly EstimateRepresentsOperation.Factory _operationFactory;
        private EstimateRepresents _requested;

        protected EstimateRepresentsActionBase(EstimateRepresentsOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider)
        {
            _operationFactory = operationFactory;
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected override bool OnlyExecutesWhenInEditMode => true;

        public IEnumerable<string> Values => Enum.GetValues(typeof(EstimateRepresents)).Cast<EstimateRepresents>().Select(v => v.ToString());

        public string EditValue
        {
            get => CurrentRepresents().ToString();
            set
            {
                if (Enum.TryParse<EstimateRepresents>(value, out var represents) && represents != CurrentRepresents())
                {
                    _requested = represents;
                    Execute(RunThroughOperationHandler);
                }

                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// What the estimate of the scope represents (asked from its screen).
        /// </summary>
        private EstimateRepresents CurrentRepresents()
        {
            var request = new GetViewModelClientRequest(LockScope, typeof(CostEstimateViewModel));
            ClientEventBroker.PublishClientRequest(request, false);
            return (request.ViewModel as CostEstimateViewModel)?.EstimateRepresents ?? EstimateRepresents.Total;
        }

        /// <summary>
        /// Undo, Redo and a new undo history (another estimate shown, an autosave restored) change
        /// the estimate's value: the drop-down reads it again.
        /// </summary>
        public void Handle(UndoRedoChangedClientMessage message) => NotifyOfPropertyChange(nameof(EditValue));

        public override IReversibleOperation BuildOperation() => _operationFactory(LockScope, _requested);

        /// <summary>
        /// As a ribbon click runs a reversible action's operation (ActionDelegateCommand): through
        /// the estimate's operation handler, so it can be undone.
        /// </summary>
        private void RunThroughOperationHandler(IReversibleOperation operation)
        {
            var request = new OperationHandlerClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);
            request.OperationHandler.Execute(operation);
        }
    }
}
