/*
 * Adds navigation from a cost estimate line to the resource explorer. It uses IResourceProvider
 * and a view activator that takes a ResourceExplorerResourceFilterActivationContext, both passed
 * to GoToResourceActionBase.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Resources;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// In CostEstimateLeft this item carries 2, between GoToDefinitionAction at 1 and
/// GoToMatrixItemAction at 3.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.CostEstimateLeft, 2)]
public class GoToResourceAction : GoToResourceActionBase
{
    public GoToResourceAction(
        ISecurityProvider securityProvider, 
        IResourceProvider resourceProvider, 
        IContextualViewActivator<ResourceExplorerResourceFilterActivationContext> viewActivator,
        IProductEditionProvider productEditionProvider) 
        : base(
            securityProvider, 
            resourceProvider, 
            viewActivator,
            productEditionProvider)
    {
    }
}
