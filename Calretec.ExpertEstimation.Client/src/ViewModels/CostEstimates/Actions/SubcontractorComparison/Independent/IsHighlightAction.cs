/*
 * Adds the highlight toggle for cost estimate lines in the subcontractor view.
 * IsHighlightActionBase receives the event broker and a SetLineHighlightOperation factory.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item carries 4 in CostEstimateRight, the highest among the four line-formatting toggles
/// here.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.CostEstimateRight, 4)]
public class IsHighlightAction : IsHighlightActionBase
{
    /// <summary>
    /// The SetLineHighlightOperation factory is the only parameter that distinguishes this from the
    /// bold, italics and underline constructors.
    /// </summary>
    public IsHighlightAction(
        IClientEventBroker clientEventBroker, 
        SetLineHighlightOperation.Factory operationFactory,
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
