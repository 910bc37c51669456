/*
 * Supplies the ribbon entry that toggles a synchronised managed define in the spreadsheet of the
 * subcontractor comparison item view. It sits at index 3 of the
 * SubcontractorComparisonItemSpreadsheet group under that folder's own owner view id. Toggle logic
 * is in SyncManagedDefinesActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonItem
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which inserts/removes (toggles) SyncManagedDefine into the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonItemSpreadsheet, 3)]
    [RibbonOwnerViewId("D6E7F223-3469-494E-A7E2-4B204D35CC0C")]
    public class SyncManagedDefinesAction : SyncManagedDefinesActionBase
    {
        /// <summary>
        /// Takes the security provider, edition provider and event broker in the base constructor's
        /// order and passes them through.
        /// </summary>
        public SyncManagedDefinesAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
        : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
