/*
 * Supplies the ribbon entry that toggles a synchronised managed define in the spreadsheet of the
 * independent subcontractor comparison view. It sits at index 3 of the
 * SubcontractorComparisonIndependentSpreadsheet group. The toggle is implemented by
 * SyncManagedDefinesActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which inserts/removes (toggles) SyncManagedDefine into the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentSpreadsheet, 3)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class SyncManagedDefinesAction : SyncManagedDefinesActionBase
    {
        /// <summary>
        /// Parameters arrive as security provider, edition provider, then event broker. This
        /// matches the base constructor rather than the order used by the grid actions.
        /// </summary>
        public SyncManagedDefinesAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
