/*
 * Adds the highlight line-style command to the shared resource owner view's ribbon.
 * IsHighlightActionBase applies it with SetLineHighlightOperation instances and also receives the
 * client event broker.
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
    /// Value 4 in ResourcesLineStyleActionsGroup, the highest of the four style actions, after bold
    /// at 0, italics at 1 and underline at 2.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesLineStyleActionsGroup, 4)]
    public class IsHighlightAction : IsHighlightActionBase
    {
        /// <summary>
        /// Forwards its four dependencies unchanged and in order.
        /// </summary>
        public IsHighlightAction(IClientEventBroker clientEventBroker,
                                 SetLineHighlightOperation.Factory operationFactory,
                                 ISecurityProvider securityProvider,
                                 IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
