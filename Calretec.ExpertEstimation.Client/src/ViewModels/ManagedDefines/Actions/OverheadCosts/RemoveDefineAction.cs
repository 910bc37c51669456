/*
 * Overhead cost variant of the remove-define action. With no members of its own, it inherits all
 * behaviour from RemoveDefineActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts
{
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [RibbonGroup(RibbonGroup.OverheadCostsDefinesManage, 1)]
    public class RemoveDefineAction : RemoveDefineActionBase
    {
        /// <summary>
        /// Unlike AddDefineAction, it takes no define factory and forwards only the broker and two
        /// providers.
        /// </summary>
        public RemoveDefineAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(
            clientEventBroker,
            securityProvider,
            productEditionProvider)
        {
        }
    }
}
