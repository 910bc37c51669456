/*
 * Puts the remove define command on the direct cost view's ribbon, in the defines group.
 * RemoveDefineActionBase holds all behaviour and receives the event broker, security provider and
 * product edition provider as given.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// This is the only action shown in the defines group, and it passes 1 as its number there.
    /// </summary>
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewDefines, 1)]
    public class RemoveDefineAction : RemoveDefineActionBase
    {
        public RemoveDefineAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider, 
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
