/*
 * Puts the table-view grid search action from OpenGridSearchActionTableViewBase on the penalty
 * rate sheet's ribbon. It adds nothing beyond its group position and owner view id.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    /// <summary>
    /// Position 2 puts this action last among the three view actions for this view.
    /// </summary>
    [RibbonGroup(RibbonGroup.ViewActionsGroup, 2)]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
    {
        public OpenGridSearchAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }

}
