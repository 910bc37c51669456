/*
 * Places the estimate-represents behaviour of EstimateRepresentsActionBase in the ribbon of the
 * view named by the attribute id. The class itself holds only a pass-through constructor.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// EstimatesRepresentsRest_EstimatesRepresents with number 1 is used by no other action in this
    /// namespace. The view id is the one every sibling action uses.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.EstimatesRepresentsRest_EstimatesRepresents, 1)]
    public class EstimateRepresentsAction : EstimateRepresentsActionBase
    {
        /// <summary>
        /// Adds no logic. The operation factory, both providers and the broker are forwarded to
        /// EstimateRepresentsActionBase in its parameter order.
        /// </summary>
        public EstimateRepresentsAction(
            EstimateRepresentsOperation.Factory estimateRepresentsOperationFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            ClientInfrastructure.EventsBroker.IClientEventBroker clientEventBroker)
            : base(estimateRepresentsOperationFactory, securityProvider, productEditionProvider, clientEventBroker)
        {
        }
    }
}
