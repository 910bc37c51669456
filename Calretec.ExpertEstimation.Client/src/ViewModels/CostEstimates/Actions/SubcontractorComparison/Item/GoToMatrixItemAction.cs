/*
 * Offers navigation from a subcontractor comparison item to its matrix item by subclassing
 * GoToMatrixItemCostEstimateActionBase. A matrix provider and a view activator typed to
 * MatrixDetailActivationContext are forwarded with the security and edition providers, so lookup
 * and activation happen in the base.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Matrices;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
    /// <summary>
    /// Sealed, unlike the other actions here, so nothing can derive from it. It takes number 3 in
    /// the navigation group.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemNavigation, 3)]
    public sealed class GoToMatrixItemAction : GoToMatrixItemCostEstimateActionBase
    {
        public GoToMatrixItemAction(IMatrixProvider matrixProvider, IContextualViewActivator<MatrixDetailActivationContext> viewActivator,
                                    ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(matrixProvider, viewActivator, securityProvider, productEditionProvider)
        {
        }
    }
}
