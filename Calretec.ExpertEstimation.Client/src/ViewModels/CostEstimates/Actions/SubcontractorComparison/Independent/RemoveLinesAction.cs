/*
 * Adds line removal to the subcontractor cost estimate view. RemoveLinesActionBase builds removals
 * from the RemoveCostEstimateLineOperation factory supplied here.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item carries 3 in the RecordLine group.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.RecordLine, 3)]
public class RemoveLinesAction : RemoveLinesActionBase
{
    public RemoveLinesAction(
        RemoveCostEstimateLineOperation.Factory removeOperationFactory,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(
            removeOperationFactory,
            securityProvider,
            productEditionProvider)
    {
    }
}
