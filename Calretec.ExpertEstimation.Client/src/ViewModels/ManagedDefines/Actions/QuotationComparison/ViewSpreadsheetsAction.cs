/*
 * Quotation comparison variant of the view spreadsheets action. It declares no members, so its
 * behaviour comes entirely from ViewSpreadsheetsActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.QuotationComparison;


[RibbonOwnerViewId("883B6510-FA24-4F83-A2C4-8458BDE6C314")]
[RibbonGroup(RibbonGroup.QuotationComparisonDefinesNamedCells, 0)]
public class ViewSpreadsheetsAction : ViewSpreadsheetsActionBase
{
    /// <summary>
    /// Passes the broker and both providers to the base in the declared order.
    /// </summary>
    public ViewSpreadsheetsAction(
        IClientEventBroker clientEventBroker, 
        ISecurityProvider securityProvider, 
        IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
    {
    }
}
