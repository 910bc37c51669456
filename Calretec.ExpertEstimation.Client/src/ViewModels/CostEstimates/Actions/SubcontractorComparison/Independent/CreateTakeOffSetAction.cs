/*
 * Adds take-off set creation to the subcontractor cost estimate view. Every collaborator goes to
 * CreateTakeOffSetActionBase, which defines the behaviour: the modal dialog provider, the
 * CreateTakeOffSetViewModel factory and the take-off set command service.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// CreateAction is named as the parent item. Within CostEstimateLeft this item carries 0, while the
/// navigation actions here carry 1 to 3.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonItemParent(typeof(CreateAction))]
[RibbonGroup(RibbonGroup.CostEstimateLeft, 0)]
public class CreateTakeOffSetAction : CreateTakeOffSetActionBase
{
    /// <summary>
    /// Each of the six services is passed through in the order the base constructor declares, so
    /// adding a dependency means changing both signatures.
    /// </summary>
    public CreateTakeOffSetAction(ISecurityProvider securityProvider, 
        IProductEditionProvider productEditionProvider, 
        IClientEventBroker clientEventBroker, 
        IModalDialogProvider modalDialogProvider, 
        CreateTakeOffSetViewModel.Factory createTakeOffSetViewModelFactory, 
        ITakeOffSetCommandService takeOffCommandService) 
        : base(securityProvider, 
            productEditionProvider, 
            clientEventBroker, 
            modalDialogProvider, 
            createTakeOffSetViewModelFactory, 
            takeOffCommandService)
    {
    }
}
