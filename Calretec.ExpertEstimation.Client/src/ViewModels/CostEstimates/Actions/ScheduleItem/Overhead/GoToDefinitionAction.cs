/*
 * Puts GoToDefinitionActionBase in this view's ribbon, tied to CostEstimateLineViewModel through
 * the type of navigation strategies it accepts.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition;
using Calretec.ExpertEstimation.Client.ViewModels.GoToDefinition;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Shares Rest_GoToDefinitionAction with GoToResourceAction and GoToMatrixItemAction, which
    /// pass 2 and 3, while this action passes 1.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_GoToDefinitionAction, 1)]
    public class GoToDefinitionAction : GoToDefinitionActionBase

    {
        /// <summary>
        /// The navigation strategy sequence, typed to CostEstimateLineViewModel, is forwarded
        /// untouched with the other four dependencies to the base.
        /// </summary>
        public GoToDefinitionAction(
            ISecurityProvider securityProvider,
            IModalDialogProvider modalDialogProvider,
            IEnumerable<IDefineNavigationStrategy<CostEstimateLineViewModel>> navigationStrategies,
            IProductEditionProvider productEditionProvider,
            GoToDefinitionViewModel.Factory goToDefinitionViewModelFactory)
            : base(securityProvider, modalDialogProvider, navigationStrategies, productEditionProvider, goToDefinitionViewModelFactory)
        {
        }
    }
}
