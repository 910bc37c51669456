/*
 * Declares the cost estimate action for creating a take-off set as a thin subclass of
 * CreateTakeOffSetActionBase. It is nested under CreateAction in the ribbon and forwards six
 * dependencies, including a view model factory and a command service, to the base unchanged.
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

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// CreateAction is not imported by name here, so it must resolve from this namespace or one of
    /// the imported ones. Moving either type can break this typeof reference.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_TOOLS, 0)]
    [RibbonItemParent(typeof(CreateAction))]
    public class CreateTakeOffSetAction : CreateTakeOffSetActionBase
    {
        /// <summary>
        /// The parameter called takeOffCommandService has the type ITakeOffSetCommandService. It is
        /// forwarded last, matching the position the base constructor expects.
        /// </summary>
        public CreateTakeOffSetAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker, IModalDialogProvider modalDialogProvider,
            CreateTakeOffSetViewModel.Factory createTakeOffSetViewModelFactory, ITakeOffSetCommandService takeOffCommandService) : 
            base(securityProvider, productEditionProvider, clientEventBroker, modalDialogProvider,
                createTakeOffSetViewModelFactory, takeOffCommandService)
        {
        }
    }
}
