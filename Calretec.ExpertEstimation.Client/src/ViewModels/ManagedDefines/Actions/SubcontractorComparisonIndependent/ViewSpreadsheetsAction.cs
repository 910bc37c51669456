/*
 * Supplies the ribbon entry for viewing spreadsheet sheets in the independent subcontractor
 * comparison view, at index 0 of the SubcontractorComparisonIndependentSpreadsheet group. All
 * behaviour comes from ViewSpreadsheetsActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.SubcontractorComparisonIndependent
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which sheet sheets in the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.SubcontractorComparisonIndependentSpreadsheet, 0)]
    [RibbonOwnerViewId("B5070B1F-A215-40C9-B485-F1DE8174DD64")]
    public class ViewSpreadsheetsAction : ViewSpreadsheetsActionBase
    {
        /// <summary>
        /// The event broker is the first parameter here. All three dependencies go to the base as
        /// received.
        /// </summary>
        public ViewSpreadsheetsAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
