/*
 * Adds the exclude-from-estimate command to the subcontractor cost estimate view. It delegates to
 * ExcludeFromCostEstimateActionBase, which receives an UpdateCostEstimateLineOperation factory.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item uses RecordLineSeparatedVerticalWithOptional rather than the RecordLine group shared by
/// the other line commands here.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.RecordLineSeparatedVerticalWithOptional, 5)]
public class ExcludeFromCostEstimateAction : ExcludeFromCostEstimateActionBase
{
    public ExcludeFromCostEstimateAction(UpdateCostEstimateLineOperation.Factory updateOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
        base(updateOperationFactory, securityProvider, productEditionProvider)
    {
    }
}
