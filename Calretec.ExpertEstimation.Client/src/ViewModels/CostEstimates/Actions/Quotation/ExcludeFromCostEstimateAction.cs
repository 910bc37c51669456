/*
 * Declares the cost estimate action for excluding a line as a subclass of
 * ExcludeFromCostEstimateActionBase. It forwards an update operation factory, security and edition
 * providers.
 */
using static Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations.UpdateCostEstimateLineOperation;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// This action is the only one in this folder placed in COST_ESTIMATE_LINE, at index 5.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_LINE, 5)]
    public class ExcludeFromCostEstimateAction : ExcludeFromCostEstimateActionBase
    {
        /// <summary>
        /// Factory here is the nested type of UpdateCostEstimateLineOperation, the same factory
        /// type that CloneResourceAction receives.
        /// </summary>
        public ExcludeFromCostEstimateAction(Factory updateOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
            : base(updateOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
