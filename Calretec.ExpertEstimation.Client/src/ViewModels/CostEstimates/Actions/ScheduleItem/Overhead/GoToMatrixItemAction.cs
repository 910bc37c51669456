/*
 * Registers the matrix-item navigation from GoToMatrixItemCostEstimateActionBase for this view.
 * Being sealed, this class cannot be specialised further.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Matrices;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Takes number 3 in Rest_GoToDefinitionAction, alongside GoToDefinitionAction at 1 and
    /// GoToResourceAction at 2.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_GoToDefinitionAction, 3)]
    public sealed class GoToMatrixItemAction : GoToMatrixItemCostEstimateActionBase
    {
        /// <summary>
        /// Passes the matrix provider, the MatrixDetailActivationContext view activator and both
        /// providers to the base unchanged.
        /// </summary>
        public GoToMatrixItemAction(
            IMatrixProvider matrixProvider,
            IContextualViewActivator<MatrixDetailActivationContext> viewActivator,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(matrixProvider, viewActivator, securityProvider, productEditionProvider)
        {
        }
    }
}
