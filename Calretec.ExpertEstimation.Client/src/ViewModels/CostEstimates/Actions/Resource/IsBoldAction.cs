/*
 * Adds the bold line-style command to the shared resource owner view's ribbon. IsBoldActionBase
 * applies it with SetLineBoldOperation instances from the injected factory and also receives the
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
    /// Value 0 in ResourcesLineStyleActionsGroup, followed by italics at 1, underline at 2 and
    /// highlight at 4.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesLineStyleActionsGroup, 0)]
    public class IsBoldAction : IsBoldActionBase
    {
        /// <summary>
        /// Forwards all four dependencies unchanged and in order.
        /// </summary>
        public IsBoldAction(IClientEventBroker clientEventBroker,
                            SetLineBoldOperation.Factory operationFactory,
                            ISecurityProvider securityProvider,
                            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
