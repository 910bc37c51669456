/*
 * Defines the insert-lines action for subcontractor comparison items. InsertLinesActionBase holds
 * the behavior and receives the InsertCostEstimateLineOperation factory plus the security and
 * edition providers from this constructor.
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
    /// Number 0 in the paste-insert group and a child of InsertLineParentAction, the same parent as
    /// AddLineAction, which carries 2.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonPasteInsert, 0)]
    [RibbonItemParent(typeof(InsertLineParentAction))]
    public class InsertLinesAction : InsertLinesActionBase
    {
        public InsertLinesAction(InsertCostEstimateLineOperation.Factory insertOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(insertOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
