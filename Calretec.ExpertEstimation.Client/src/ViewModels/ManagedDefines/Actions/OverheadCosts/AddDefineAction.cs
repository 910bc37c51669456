/*
 * Overhead cost variant of the add-define action. It declares no members, so all behaviour comes
 * from AddDefineActionBase, and this file only sets its ribbon placement and dependencies.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts
{
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [RibbonGroup(RibbonGroup.OverheadCostsDefinesManage, 0)]
    public class AddDefineAction : AddDefineActionBase
    {
        /// <summary>
        /// Passes the event broker, define factory, security and edition providers to the base
        /// unchanged and in the same order.
        /// </summary>
        public AddDefineAction(
            IClientEventBroker clientEventBroker,
            ManagedDefineViewModel.Factory managedDefineFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(
            clientEventBroker,
            managedDefineFactory,
            securityProvider,
            productEditionProvider)
        {
        }
    }
}
