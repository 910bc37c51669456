/*
 * Adds the underline toggle for cost estimate lines in the subcontractor view.
 * IsUnderlinedActionBase receives the event broker and a SetLineUnderlineOperation factory.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item carries 2 in CostEstimateRight, between italics at 1 and highlight at 4.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.CostEstimateRight, 2)]
public class IsUnderlinedAction : IsUnderlinedActionBase
{
    /// <summary>
    /// All four services go unchanged to the base constructor. The SetLineUnderlineOperation
    /// factory sets it apart from the other formatting toggles.
    /// </summary>
    public IsUnderlinedAction(
        IClientEventBroker clientEventBroker, 
        SetLineUnderlineOperation.Factory operationFactory,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider) :
        base(
            clientEventBroker,
            operationFactory,
            securityProvider,
            productEditionProvider)

    {
    }
}
