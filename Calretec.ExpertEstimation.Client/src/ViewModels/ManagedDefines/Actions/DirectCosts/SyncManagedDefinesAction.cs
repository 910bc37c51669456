/*
 * Puts the sync managed defines command in the spreadsheets group of the direct cost view's
 * ribbon. SyncManagedDefinesActionBase holds the behaviour and receives the security, product
 * edition and event broker providers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// Passes 3 in the spreadsheets group; ViewSpreadsheetsAction passes none, LinkNameCellAction 1
    /// and UnlinkNamedCellAction 2.
    /// </summary>
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewSpreadsheets, 3)]
    public class SyncManagedDefinesAction : SyncManagedDefinesActionBase
	{
		public SyncManagedDefinesAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IClientEventBroker clientEventBroker)
			: base(securityProvider, productEditionProvider, clientEventBroker)
		{
        }
	}
}
