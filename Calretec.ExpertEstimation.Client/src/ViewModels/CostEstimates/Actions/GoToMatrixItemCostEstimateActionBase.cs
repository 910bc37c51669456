/*
 * Opens the matrix detail screen on the matrix item used by one cost estimate line. The line comes
 * from selection messages of the same lock scope. TryGetMatrixItem resolves the line's matrix item
 * identifier through the matrix provider, both when the ribbon decides whether the action is
 * enabled and again at execution. Because it only navigates, the action stays available on
 * read-only estimates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Matrices;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Opens the matrix detail screen on the matrix item of the focused (else first selected)
    /// line; the line must name a matrix item that exists.
    /// </summary>
    [RibbonCaption("Go To Matrix Item")]
    [RibbonKeyTip("GM")]
    [RibbonToolTip("Open the matrix item used by the selected line.")]
    public abstract class GoToMatrixItemCostEstimateActionBase : ReadOnlyAwareDirectActionBase, IButtonAction,
        IHandle<SelectionChangedClientMessage<CostEstimateLineViewModel>>
    {
        private readonly IMatrixProvider _matrixProvider;
        private readonly IContextualViewActivator<MatrixDetailActivationContext> _viewActivator;
        /// <summary>
        /// Null until a selection message of this scope arrives, or when that message has neither a
        /// focused line nor a non-null selected line.
        /// </summary>
        private CostEstimateLineViewModel _line;

        protected GoToMatrixItemCostEstimateActionBase(IMatrixProvider matrixProvider,
            IContextualViewActivator<MatrixDetailActivationContext> viewActivator,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _matrixProvider = matrixProvider;
            _viewActivator = viewActivator;
        }

        public override bool CanExecuteWhenItemIsReadOnly => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (!TryGetMatrixItem(out _))
                {
                    yield return "The selected line uses no matrix item.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<CostEstimateLineViewModel> message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // The focused line wins. Without focus the first non-null selected line is used, even
            // when several lines are selected.
            _line = message.FocusedItem ?? message.SelectedItems.FirstOrDefault(l => l != null);
            NotifyCanExecuteChanged();
        }

        /// <summary>
        /// The out value stays null on failure. A line without an identifier fails before the
        /// provider is asked.
        /// </summary>
        private bool TryGetMatrixItem(out MatrixItemDataModel matrixItem)
        {
            matrixItem = null;
            var identifier = _line?.MatrixItemIdentifier;
            return identifier != null && _matrixProvider.TryGetMatrixItem(identifier, out matrixItem);
        }

        public override void OnExecute()
        {
            if (TryGetMatrixItem(out var matrixItem))
            {
                // The context passes the item's MatrixId and Id, with utiliseExistingView set on
                // the activator call.
                _viewActivator.Activate(new MatrixDetailActivationContext(matrixItem.MatrixId, matrixItem.Id), utiliseExistingView: true);
            }
        }
    }
}
