/*
 * Exposes ExcludeFromCostEstimateActionBase in this view's ribbon, giving the base the factory for
 * cost estimate line update operations.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// This is the only action here in its group, and it passes number 5.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.ExcludeTemporarilyFromCostEstimate_ExcludeTemporarilyFromCostEstimate, 5)]
    public class ExcludeFromCostEstimateAction : ExcludeFromCostEstimateActionBase
    {
        /// <summary>
        /// Forwards the factory and both providers to the base unchanged and in order, with an
        /// empty body.
        /// </summary>
        public ExcludeFromCostEstimateAction(
            UpdateCostEstimateLineOperation.Factory updateOperationFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(updateOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
