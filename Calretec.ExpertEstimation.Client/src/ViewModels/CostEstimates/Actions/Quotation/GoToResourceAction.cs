/*
 * Declares the go-to-resource action for cost estimate lines as a subclass of
 * GoToResourceActionBase. It forwards a resource provider and a view activator typed to
 * ResourceExplorerResourceFilterActivationContext.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Resources;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Index 2 in COST_ESTIMATE_TOOLS makes this the last of the three tool actions declared here.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_TOOLS, 2)]
    public class GoToResourceAction : GoToResourceActionBase
    {
        /// <summary>
        /// The activator's generic argument must be the resource explorer filter context, or this
        /// argument will not match the constructor parameter.
        /// </summary>
        public GoToResourceAction(ISecurityProvider securityProvider, IResourceProvider resourceProvider,
            IContextualViewActivator<ResourceExplorerResourceFilterActivationContext> viewActivator, IProductEditionProvider productEditionProvider)
            : base(securityProvider, resourceProvider, viewActivator, productEditionProvider)
        {
        }
    }
}
