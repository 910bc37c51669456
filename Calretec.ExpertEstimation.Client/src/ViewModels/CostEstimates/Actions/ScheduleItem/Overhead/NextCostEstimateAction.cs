/*
 * Places the base next-cost-estimate action in the GoTo ribbon group of the same view, at index
 * 10. PreviousCostEstimateAction uses 9 and GoToLineAction uses 11.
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
    [RibbonGroup(RibbonGroup.GoTo, 10)]
    public class NextCostEstimateAction : NextCostEstimateActionBase
    {
        /// <summary>
        /// Takes the security provider first and passes all three dependencies to the base in that
        /// same order.
        /// </summary>
        public NextCostEstimateAction(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker, IProductEditionProvider productEditionProvider) : base(securityProvider, clientEventBroker, productEditionProvider)
        {
        }
    }
}
