/*
 * Adds a go-to-definition command for cost-estimate lines to the shared resource owner view's
 * ribbon. GoToDefinitionActionBase does the navigation. It is handed every registered
 * IDefineNavigationStrategy for CostEstimateLineViewModel as one sequence, along with the dialog
 * provider and the go-to-definition view-model factory.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition;
using Calretec.ExpertEstimation.Client.ViewModels.GoToDefinition;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Value 1 in ResourcesGoTosActionsGroup, after CreateTakeOffSetAction at 0 and before
    /// GoToResourceAction at 2.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesGoTosActionsGroup, 1)]
    public class GoToDefinitionAction : GoToDefinitionActionBase
    {
        /// <summary>
        /// The strategy sequence is forwarded exactly as received, with no filtering or ordering
        /// applied here.
        /// </summary>
        public GoToDefinitionAction(ISecurityProvider securityProvider,
                                    IModalDialogProvider modalDialogProvider,
                                    IEnumerable<IDefineNavigationStrategy<CostEstimateLineViewModel>> navigationStrategies,
                                    IProductEditionProvider productEditionProvider,
                                    GoToDefinitionViewModel.Factory goToDefinitionViewModelFactory)
            : base(securityProvider, modalDialogProvider, navigationStrategies, productEditionProvider, goToDefinitionViewModelFactory)
        {
        }
    }
}
