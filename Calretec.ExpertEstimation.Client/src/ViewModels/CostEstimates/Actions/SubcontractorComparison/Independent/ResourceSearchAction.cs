/*
 * Adds resource search to the subcontractor cost estimate view. ResourceSearchActionBase receives
 * the event broker, the modal dialog provider, the lock manager and the ResourceSearchViewModel
 * factory, and performs the search.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item carries 15 in RecordLine, the highest value in that group among the actions here.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.RecordLine, 15)]
public class ResourceSearchAction : ResourceSearchActionBase
{
    /// <summary>
    /// ILockManager is passed through to the base, as it is in EditResourceAction. Six services are
    /// forwarded in the base constructor's order.
    /// </summary>
    public ResourceSearchAction(
        IClientEventBroker clientEventBroker,
        IModalDialogProvider modalDialogProvider,
        ILockManager lockManager,
        ResourceSearchViewModel.Factory resourceSearchViewModelFactory,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider) 
        : base(
            clientEventBroker,
            modalDialogProvider,
            lockManager,
            resourceSearchViewModelFactory,
            securityProvider,
            productEditionProvider)
    {
    }
}
