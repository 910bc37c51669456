/*
 * Supplies the ribbon entry for viewing the spreadsheet sheets in the resource calculation
 * templates view, at index 0 of the ResourceCalculationTemplatesSpreadsheet group. Showing the
 * sheets is left to ViewSpreadsheetsActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which sheet sheets in the spreadsheet.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesSpreadsheet, 0)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class ViewSpreadsheetsAction : ViewSpreadsheetsActionBase
    {
        /// <summary>
        /// The event broker comes first here, unlike in the sync and unlink actions. All three
        /// dependencies go to the base as received.
        /// </summary>
        public ViewSpreadsheetsAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
