/*
 * Adds the base table-view column chooser to the ViewSettings ribbon group of the same view. Its
 * index is 1, between the filter editor at 0 and grid search at 2.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.ViewSettings,1)]
    public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
    {
        /// <summary>
        /// Hands all three dependencies to the base unchanged. The class defines nothing else, so
        /// any change to its behavior belongs in OpenColumnChooserActionTableViewBase.
        /// </summary>
        public OpenColumnChooserAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
