/*
 * Adds navigation from a cost estimate line to its matrix item. Lookup goes through
 * IMatrixProvider, and activation goes through a view activator that takes a
 * MatrixDetailActivationContext. Both are handled in GoToMatrixItemCostEstimateActionBase.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Matrices;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// Unlike the other actions here, this class is sealed, so it cannot be subclassed further. It
/// carries 3 in CostEstimateLeft.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.CostEstimateLeft, 3)]
public sealed class GoToMatrixItemAction : GoToMatrixItemCostEstimateActionBase
{
    public GoToMatrixItemAction(
        IMatrixProvider matrixProvider,
        IContextualViewActivator<MatrixDetailActivationContext> viewActivator,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider) 
        : base(
            matrixProvider,
            viewActivator,
            securityProvider,
            productEditionProvider)
    {
    }
}
