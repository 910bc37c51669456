/*
 * Provides the line-adding action for subcontractor comparison items by subclassing
 * AddLineActionBase, adding only attributes and a constructor. The operation factory, security
 * provider and edition provider go straight to the base, which holds all of the behavior.
 */
using Calretec.ExpertEstimation.Client.Providers;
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
    /// Uses the same owner view id string as every other action here. In the paste-insert group it
    /// carries 2, while InsertLinesAction carries 0, and it sits under InsertLineParentAction.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonPasteInsert, 2)]
    [RibbonItemParent(typeof(InsertLineParentAction))]
    public class AddLineAction : AddLineActionBase
    {
        /// <summary>
        /// Forwards all three dependencies unchanged and in the same order.
        /// </summary>
        public AddLineAction(AddCostEstimateLineOperation.Factory addOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(addOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
