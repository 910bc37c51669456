/*
 * Provides the exclude-from-cost-estimate action for subcontractor comparison items.
 * ExcludeFromCostEstimateActionBase does the work using the UpdateCostEstimateLineOperation
 * factory, which this subclass receives and passes on with the security and edition providers.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
    /// <summary>
    /// The only action here in the mark group, with number 5 and no parent item.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemMark, 5)]
    public class ExcludeFromCostEstimateAction : ExcludeFromCostEstimateActionBase
    {
        public ExcludeFromCostEstimateAction(UpdateCostEstimateLineOperation.Factory updateOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(updateOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
