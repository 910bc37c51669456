/*
 * Puts the view spreadsheets command in the spreadsheets group of the direct cost view's ribbon.
 * ViewSpreadsheetsActionBase supplies all behaviour from the event broker, security and product
 * edition providers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.DirectCosts
{
    /// <summary>
    /// Passes no number in the spreadsheets group, which it shares with the link, unlink and sync
    /// actions.
    /// </summary>
    [RibbonOwnerViewId("63A8C052-C286-4E20-96E2-CA28D2EFC9F5")]
    [RibbonGroup(RibbonGroup.ManagedDefinesRibbonDirectCostViewSpreadsheets)]
    public class ViewSpreadsheetsAction : ViewSpreadsheetsActionBase
    {
        public ViewSpreadsheetsAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
