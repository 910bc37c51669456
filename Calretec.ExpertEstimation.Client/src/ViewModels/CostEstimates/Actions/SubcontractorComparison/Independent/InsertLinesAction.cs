/*
 * Adds single line insertion to the subcontractor cost estimate view. InsertLinesActionBase builds
 * insertions from the InsertCostEstimateLineOperation factory supplied here.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item is placed under InsertLineParentAction with 0 in RecordLine. MultiInsertLinesAction
/// shares that parent with 1.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonItemParent(typeof(InsertLineParentAction))]
[RibbonGroup(RibbonGroup.RecordLine, 0)]
public class InsertLinesAction : InsertLinesActionBase
{
    /// <summary>
    /// MultiInsertLinesAction receives the same operation factory type.
    /// </summary>
    public InsertLinesAction(
        InsertCostEstimateLineOperation.Factory insertOperationFactory,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(
            insertOperationFactory,
            securityProvider,
            productEditionProvider)
    {
    }
}
