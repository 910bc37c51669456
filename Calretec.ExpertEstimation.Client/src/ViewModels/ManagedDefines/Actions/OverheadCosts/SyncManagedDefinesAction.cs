/*
 * Overhead cost variant of the managed define sync action, with no members of its own, so its
 * behaviour comes from SyncManagedDefinesActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.OverheadCosts
{
    [RibbonOwnerViewId("4E0DA308-36C4-44A3-89EC-7C88034E58C4")]
    [RibbonGroup(RibbonGroup.OverheadCostsDefinesNamedCells, 3)]
    public class SyncManagedDefinesAction : SyncManagedDefinesActionBase
    {
        /// <summary>
        /// Takes the event broker last and passes all three dependencies to the base in that order.
        /// </summary>
        public SyncManagedDefinesAction(
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker) : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
