/*
 * Adds the italics line-style command to the shared resource owner view's ribbon.
 * IsItalicsActionBase applies it with SetLineItalicsOperation instances from the injected factory
 * and also gets the client event broker.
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
    /// Value 1 in ResourcesLineStyleActionsGroup, between bold at 0 and underline at 2.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesLineStyleActionsGroup, 1)]
    public class IsItalicsAction : IsItalicsActionBase
    {
        /// <summary>
        /// Dependencies reach the base unchanged and in the order received.
        /// </summary>
        public IsItalicsAction(IClientEventBroker clientEventBroker,
                               SetLineItalicsOperation.Factory operationFactory,
                               ISecurityProvider securityProvider,
                               IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
