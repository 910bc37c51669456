/*
 * Adds the command that creates a take-off set to the overhead view's ribbon, under CreateAction
 * and in the CreateTakeOffsetOverhead group. Dialog handling, the view model factory and the
 * take-off set command service pass straight to CreateTakeOffSetActionBase. The class declares no
 * members beyond its constructor.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Client.ViewModels.CreateTakeOffSet;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// RibbonItemParent names CreateAction as the parent item. This is one of two actions in this
    /// folder that declare a parent; AddLineAction names InsertLineParentAction.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonItemParent(typeof(CreateAction))]
    [RibbonGroup(RibbonGroup.CreateTakeOffsetOverhead, 0)]
    public class CreateTakeOffSetAction : CreateTakeOffSetActionBase
    {
        /// <summary>
        /// This constructor lists the security and edition providers first, unlike the other
        /// actions here. The base call still receives the same six arguments in exactly the
        /// declared order.
        /// </summary>
        public CreateTakeOffSetAction(ISecurityProvider securityProvider,
                                      IProductEditionProvider productEditionProvider,
                                      IClientEventBroker clientEventBroker,
                                      IModalDialogProvider modalDialogProvider,
                                      CreateTakeOffSetViewModel.Factory createTakeOffSetViewModelFactory,
                                      ITakeOffSetCommandService takeOffCommandService) : base(securityProvider,
                                                                                              productEditionProvider,
                                                                                              clientEventBroker,
                                                                                              modalDialogProvider,
                                                                                              createTakeOffSetViewModelFactory,
                                                                                              takeOffCommandService)
        {
        }
    }
}
