/*
 * Adds the italics toggle for cost estimate lines in the subcontractor view. IsItalicsActionBase
 * receives the event broker and a SetLineItalicsOperation factory.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item carries 1 in CostEstimateRight, after bold at 0.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.CostEstimateRight, 1)]
public class IsItalicsAction : IsItalicsActionBase
{
    /// <summary>
    /// All four services go unchanged to the base constructor. The operation factory type is the
    /// only difference from the other formatting toggles.
    /// </summary>
    public IsItalicsAction(
        IClientEventBroker clientEventBroker, 
        SetLineItalicsOperation.Factory operationFactory,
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
