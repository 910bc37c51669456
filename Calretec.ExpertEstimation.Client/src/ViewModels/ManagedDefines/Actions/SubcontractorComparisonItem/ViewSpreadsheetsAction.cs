/*
 * Supplies the ribbon entry for viewing spreadsheet sheets in the subcontractor comparison item
 * view, at index 0 of the SubcontractorComparisonItemSpreadsheet group. Showing the sheets is
 * handled by ViewSpreadsheetsActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonItem
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which sheet sheets in the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonItemSpreadsheet, 0)]
    [RibbonOwnerViewId("D6E7F223-3469-494E-A7E2-4B204D35CC0C")]
    public class ViewSpreadsheetsAction : ViewSpreadsheetsActionBase
    {
        /// <summary>
        /// The event broker comes first, then the security and edition providers, all passed to the
        /// base as received.
        /// </summary>
        public ViewSpreadsheetsAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
