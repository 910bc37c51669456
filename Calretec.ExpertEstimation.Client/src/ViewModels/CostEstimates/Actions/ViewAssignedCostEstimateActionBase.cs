/*
 * Ribbon button base that opens the matrix cost estimate templates view for the matrix an item's
 * estimate comes from. Through the event broker, scoped by LockScope, it asks the screen two
 * things in turn: whether the item has a matrix item, and then which matrix it is. The matrix
 * provider turns that id into a matrix model. The same lookup, TryGetAssignedMatrix, feeds both
 * the disabled-reason list and OnExecute, so the button's state and its action rest on one rule.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// For an item whose estimate is assigned from a matrix item: opens the cost estimate
    /// templates of that matrix. The screen tells the matrix (GetMatrixInfoClientRequest).
    /// </summary>
    [RibbonCaption("Assigned Cost Estimate")]
    [RibbonKeyTip("AC")]
    [RibbonToolTip("View the matrix cost estimate templates the estimate of this item is assigned from.")]
    public abstract class ViewAssignedCostEstimateActionBase : ReadOnlyAwareDirectActionBase, IButtonAction
    {
        /// <summary>
        /// Turns the matrix id reported by the screen into the matrix model whose id and name the
        /// opened view receives.
        /// </summary>
        private readonly IMatrixProvider _matrixProvider;

        protected ViewAssignedCostEstimateActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider, IMatrixProvider matrixProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            _matrixProvider = matrixProvider;
        }

        /// <summary>
        /// Protected so subclasses can publish to the same broker the lookup uses.
        /// </summary>
        protected IClientEventBroker ClientEventBroker { get; }

        public override bool CanExecuteWhenItemIsReadOnly => true;

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // The whole two-request lookup runs again each time the reasons are read. The
                // reason is also given when the screen names a matrix that the provider cannot
                // resolve.
                if (!TryGetAssignedMatrix(out _))
                {
                    yield return "The estimate of this item is not assigned from a matrix item.";
                }
            }
        }

        /// <summary>
        /// Returns false, with matrix left null, in three cases: the item has no matrix item, the
        /// matrix info request goes unanswered, or the provider does not know the id.
        /// </summary>
        private bool TryGetAssignedMatrix(out MatrixDataModel matrix)
        {
            matrix = null;
            var hasMatrixItem = new HasMatrixItemClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(hasMatrixItem, false);
            // The second request is only sent once the first has confirmed a matrix item.
            if (!hasMatrixItem.HasMatrixItem)
            {
                return false;
            }

            var matrixInfo = new GetMatrixInfoClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(matrixInfo, false);
            // IsHandled is checked first so the MatrixId of an unanswered request is never looked
            // up. The && also short-circuits, which leaves matrix null.
            return matrixInfo.IsHandled && _matrixProvider.TryGetMatrix(matrixInfo.MatrixId, out matrix);
        }

        public override void OnExecute()
        {
            // The lookup is repeated here rather than trusted from when the button was enabled,
            // and a miss ends the action silently.
            if (!TryGetAssignedMatrix(out var matrix))
            {
                return;
            }

            // The view is requested by view-model type, with the matrix id and name passed as
            // named parameters.
            ClientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(MatrixCostEstimateTemplatesViewModel),
                new ViewRequestParameter("matrixId", matrix.Id),
                new ViewRequestParameter("matrixName", matrix.MatrixName)));
        }
    }
}
