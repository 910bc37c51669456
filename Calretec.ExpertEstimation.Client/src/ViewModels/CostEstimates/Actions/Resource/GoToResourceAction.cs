/*
 * Adds a go-to-resource command to the shared resource owner view's ribbon. GoToResourceActionBase
 * does the work through the resource provider and a view activator typed to
 * ResourceExplorerResourceFilterActivationContext.
 */
using Calretec.ExpertEstimation.Client.ViewActivators.Resources;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Value 2 in ResourcesGoTosActionsGroup, the last of the three go-to actions.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesGoTosActionsGroup, 2)]
    public class GoToResourceAction : GoToResourceActionBase
    {
        /// <summary>
        /// The four dependencies pass to the base in the order received, with none kept here.
        /// </summary>
        public GoToResourceAction(ISecurityProvider securityProvider,
                                  IResourceProvider resourceProvider,
                                  IContextualViewActivator<ResourceExplorerResourceFilterActivationContext> viewActivator,
                                  IProductEditionProvider productEditionProvider)
            : base(securityProvider, resourceProvider, viewActivator, productEditionProvider)
        {
        }
    }
}
