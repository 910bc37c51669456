/*
 * Shows ViewAssignedCostEstimateActionBase on this folder's ribbon view with no changes. The class
 * is sealed. Besides the usual services, its constructor forwards the matrix provider that the
 * base constructor requires.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// Position 4 in the CostEstimateView group; the managed defines action sits at 8 in that
    /// group.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.CostEstimateView, 4)]
    public sealed class ViewAssignedCostEstimateAction : ViewAssignedCostEstimateActionBase
    {
        public ViewAssignedCostEstimateAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IMatrixProvider matrixProvider) 
            : base(clientEventBroker, securityProvider, productEditionProvider, matrixProvider)
        {
        }
    }
}
