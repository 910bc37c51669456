/*
 * Adds a take-off-set creation entry to the shared resource owner view's ribbon, nested under
 * CreateAction. CreateTakeOffSetActionBase does the work with the dialog provider, the view-model
 * factory and the take-off command service it receives here.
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

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Value 0 in ResourcesGoTosActionsGroup, ahead of GoToDefinitionAction at 1 and
    /// GoToResourceAction at 2.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesGoTosActionsGroup, 0)]
    [RibbonItemParent(typeof(CreateAction))]
    public class CreateTakeOffSetAction : CreateTakeOffSetActionBase
    {
        /// <summary>
        /// All six dependencies reach the base in the order received; the class keeps none of them
        /// itself.
        /// </summary>
        public CreateTakeOffSetAction(ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            CreateTakeOffSetViewModel.Factory createTakeOffSetViewModelFactory,
            ITakeOffSetCommandService takeOffCommandService)
            : base(securityProvider, productEditionProvider, clientEventBroker, modalDialogProvider,
            createTakeOffSetViewModelFactory, takeOffCommandService)
        {
        }
    }
}
