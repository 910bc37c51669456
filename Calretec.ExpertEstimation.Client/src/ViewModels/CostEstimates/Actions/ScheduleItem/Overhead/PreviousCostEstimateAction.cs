/*
 * Places the base previous-cost-estimate action in the GoTo ribbon group of the same view, at
 * index 9, directly before NextCostEstimateAction at 10.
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
    [RibbonGroup(RibbonGroup.GoTo, 9)]
    public class PreviousCostEstimateAction : PreviousCostEstimateActionBase
    {
        /// <summary>
        /// Shares NextCostEstimateAction's parameter order of security provider, broker, then
        /// edition provider, and forwards them to the base unchanged.
        /// </summary>
        public PreviousCostEstimateAction(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker, IProductEditionProvider productEditionProvider) : base(securityProvider, clientEventBroker, productEditionProvider)
        {
        }
    }
}
