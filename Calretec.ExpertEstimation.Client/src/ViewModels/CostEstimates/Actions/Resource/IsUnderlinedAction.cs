/*
 * Adds the underline line-style command to the shared resource owner view's ribbon.
 * IsUnderlinedActionBase applies it with SetLineUnderlineOperation instances from the injected
 * factory and also receives the client event broker.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Value 2 in ResourcesLineStyleActionsGroup; no style action takes 3, so highlight at 4 comes
    /// next.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesLineStyleActionsGroup, 2)]
    public class IsUnderlinedAction : IsUnderlinedActionBase
    {
        /// <summary>
        /// Passes its four dependencies through unchanged and in order.
        /// </summary>
        public IsUnderlinedAction(IClientEventBroker clientEventBroker,
                                  SetLineUnderlineOperation.Factory operationFactory,
                                  ISecurityProvider securityProvider,
                                  IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
