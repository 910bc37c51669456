/*
 * Puts the table-view column chooser action from OpenColumnChooserActionTableViewBase on the
 * penalty rate sheet's ribbon, in the view actions group. It adds no behaviour of its own.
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
    /// The second argument is the position within the view actions group. The filter editor, column
    /// chooser and grid search actions use 0, 1 and 2.
    /// </summary>
    [RibbonGroup(RibbonGroup.ViewActionsGroup, 1)]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
    {
        public OpenColumnChooserAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
