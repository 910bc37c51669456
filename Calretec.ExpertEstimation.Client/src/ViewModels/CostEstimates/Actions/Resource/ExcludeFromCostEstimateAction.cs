/*
 * Adds the exclude-from-cost-estimate command to the shared resource owner view's ribbon.
 * ExcludeFromCostEstimateActionBase performs it with the update-line operation factory, the same
 * factory type that CloneResourceAction receives.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Value 5 in ResourcesExcludeFromCostEstimateSubGroup, where no sibling action is placed.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesExcludeFromCostEstimateSubGroup, 5)]
    public class ExcludeFromCostEstimateAction : ExcludeFromCostEstimateActionBase
    {
        /// <summary>
        /// Passes its three dependencies through unchanged and in order.
        /// </summary>
        public ExcludeFromCostEstimateAction(UpdateCostEstimateLineOperation.Factory updateOperationFactory,
                                             ISecurityProvider securityProvider,
                                             IProductEditionProvider productEditionProvider)
            : base(updateOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
