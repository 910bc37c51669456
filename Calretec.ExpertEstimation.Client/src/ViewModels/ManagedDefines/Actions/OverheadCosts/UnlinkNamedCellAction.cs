/*
 * Overhead cost variant of the unlink named cell action. It adds no members, so everything comes
 * from UnlinkNamedCellActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts
{
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [RibbonGroup(RibbonGroup.OverheadCostsDefinesNamedCells, 2)]
    public class UnlinkNamedCellAction : UnlinkNamedCellActionBase
    {
        /// <summary>
        /// Forwards its three dependencies to the base in the declared order.
        /// </summary>
        public UnlinkNamedCellAction(
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker) : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
