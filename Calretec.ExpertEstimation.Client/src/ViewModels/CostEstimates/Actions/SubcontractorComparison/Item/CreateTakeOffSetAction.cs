/*
 * Supplies the take-off-set creation action for subcontractor comparison items as a subclass of
 * CreateTakeOffSetActionBase. It takes six dependencies and hands them to the base, which contains
 * all the logic. These include a modal dialog provider, a CreateTakeOffSetViewModel factory and a
 * take-off-set command service.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
    /// <summary>
    /// Number 0 in the navigation group, ahead of GoToResourceAction at 2 and GoToMatrixItemAction
    /// at 3, and nested under CreateAction.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemNavigation, 0)]
    [RibbonItemParent(typeof(CreateAction))]
    public class CreateTakeOffSetAction : CreateTakeOffSetActionBase
    {
        /// <summary>
        /// Parameters are forwarded one to one in declaration order. Keep that order matched to the
        /// base constructor when either one changes.
        /// </summary>
        public CreateTakeOffSetAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IClientEventBroker clientEventBroker, IModalDialogProvider modalDialogProvider, 
            CreateTakeOffSetViewModel.Factory createTakeOffSetViewModelFactory, ITakeOffSetCommandService takeOffCommandService) 
            : base(securityProvider, productEditionProvider, clientEventBroker, modalDialogProvider, createTakeOffSetViewModelFactory, takeOffCommandService)
        {
        }
    }
}
