/*
 * Places the shared refresh action on the independent cost estimate comparison report's ribbon. It
 * adds no behaviour of its own: it only sets the owner view id and ribbon group through attributes
 * and passes its three dependencies to the base class unchanged.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonIndependentCostEstimate.Actions
{
    /// <summary>
    /// Uses the same owner view id and group as this folder's save action, which passes 1 where
    /// this passes 0.
    /// </summary>
    [RibbonOwnerViewId("e80f78e2-3b2b-4a8d-8c5b-7e1cbfcf46f5")]
    [RibbonGroup(RibbonGroup.QuotationComparisonIndependentCostEstimateReport, 0)]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
