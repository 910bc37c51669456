/*
 * Places the shared refresh action on the quotation comparison details report's ribbon. It adds no
 * behaviour of its own: it only sets the owner view id and ribbon group through attributes and
 * passes its three dependencies to the base class unchanged.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails.Actions
{
    /// <summary>
    /// Uses the same owner view id and group as this folder's save action, which passes 1 where
    /// this passes 0.
    /// </summary>
    [RibbonOwnerViewId("D1241909-A9F6-46F2-9290-FB1982D8B9B2")]
    [RibbonGroup(RibbonGroup.QuotationComparisonDetailsReport, 0)]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
