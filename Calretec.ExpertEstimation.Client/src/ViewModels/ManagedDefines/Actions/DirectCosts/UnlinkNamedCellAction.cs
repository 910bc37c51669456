/*
 * Puts the unlink named cell command in the spreadsheets group of the direct cost view's ribbon.
 * UnlinkNamedCellActionBase does the work, given the security provider, product edition provider
 * and event broker.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// Unlike LinkNameCellAction, this action takes no schedule item id or providers of its own,
    /// and passes 2 in the shared group.
    /// </summary>
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewSpreadsheets, 2)]
    public class UnlinkNamedCellAction : UnlinkNamedCellActionBase
    {
        public UnlinkNamedCellAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
