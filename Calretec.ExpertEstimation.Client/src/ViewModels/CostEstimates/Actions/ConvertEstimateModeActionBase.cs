using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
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
    /// Chooses the calculation mode of the estimate (quantity, production or time). Choosing
    /// another mode than the estimate's (asked from the screen) converts the lines after the user
    /// confirms, through the undoable ConvertEstimateModeOperation; only while editing.
    /// </summary>
    [RibbonCaption("Estimate Mode")]
    [RibbonKeyTip("EM")]
    [RibbonToolTip("Convert the cost estimate to another calculation mode.")]
    public abstract class ConvertEstimateModeActionBase : IsEditingAwareReversibleActionBase, IComboboxButtonAction,
        IHandle<UndoRedoChangedClientMessage>
    {
        private readonly ConvertEstimateModeOperation.Factory _operationFactory;
        private readonly IModalDialogProvider _modalDialogProvider;
        private CostEstimateCalculationMode _requested;

        protected ConvertEstimateModeActionBase(ConvertEstimateModeOperation.Factory operationFactory,
            ISecurityProvider securityProvider, IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _operationFactory = operationFactory;
            ClientEventBroker = clientEventBroker;
            _modalDialogProvider = modalDialogProvider;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        protected override bool OnlyExecutesWhenInEditMode => true;

        /// <summary>
        /// Mixed is no mode a line can be converted to.
        /// </summary>
        public IEnumerable<string> Values => Enum.GetValues(typeof(CostEstimateCalculationMode)).Cast<CostEstimateCalculationMode>()
            .Where(m => m != CostEstimateCalculationMode.Mixed)
            .Select(m => m.ToString());

        public string EditValue
        {
            get => CurrentMode().ToString();
            set
            {
                if (Enum.TryParse<CostEstimateCalculationMode>(value, out var mode) &&
                    mode != CostEstimateCalculationMode.Mixed && mode != CurrentMode())
                {
                    _requested = mode;
                    Execute(RunThroughOperationHandler);
                }

                NotifyOfPropertyChange();
            }
        }

        private CostEstimateCalculationMode CurrentMode()
        {
            var request = new CostEstimateModeClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, false);
            return request.Mode;
        }

        public override bool Confirm()
        {
            return _modalDialogProvider.ShowMessageBox(
                       $"Convert the cost estimate from {CurrentMode()} mode to {_requested} mode?",
                       "Convert Estimate Mode", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No)
                   == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Undo, Redo and a new undo history (another estimate shown, an autosave restored) change
        /// the estimate's value: the drop-down reads it again.
        /// </summary>
        public void Handle(UndoRedoChangedClientMessage message) => NotifyOfPropertyChange(nameof(EditValue));

        public override IReversibleOperation BuildOperation() => _operationFactory(LockScope, _requested, null);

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
