/*
 * Adds this view's ribbon placement to GoToResourceActionBase without overriding anything.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Resources;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Takes number 2 in Rest_GoToDefinitionAction, between GoToDefinitionAction at 1 and
    /// GoToMatrixItemAction at 3.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_GoToDefinitionAction, 2)]
    public class GoToResourceAction : GoToResourceActionBase
    {
        /// <summary>
        /// Forwards the providers and the activator typed to
        /// ResourceExplorerResourceFilterActivationContext to the base in the order received.
        /// </summary>
        public GoToResourceAction(
            ISecurityProvider securityProvider,
            IResourceProvider resourceProvider,
            IContextualViewActivator<ResourceExplorerResourceFilterActivationContext> viewActivator,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, resourceProvider, viewActivator, productEditionProvider)
        {
        }
    }
}
