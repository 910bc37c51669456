/*
 * Adds the bold toggle for cost estimate lines in the subcontractor view. IsBoldActionBase
 * receives the event broker and a SetLineBoldOperation factory.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item carries 0 in CostEstimateRight, ahead of italics at 1, underline at 2 and highlight at
/// 4.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.CostEstimateRight, 0)]
public class IsBoldAction : IsBoldActionBase
{
    /// <summary>
    /// Its constructor shape matches the italics, underline and highlight actions; only the
    /// operation factory type differs.
    /// </summary>
    public IsBoldAction(
        IClientEventBroker clientEventBroker, 
        SetLineBoldOperation.Factory operationFactory,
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
