/*
 * Binds GoToDefinitionActionBase to the direct cost schedule view and its ribbon, with navigation
 * strategies typed for CostEstimateLineViewModel.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition;
using Calretec.ExpertEstimation.Client.ViewModels.GoToDefinition;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security.DirectCostSchedule;


namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
    /// <summary>
    /// Uses group CostEstimateResourcesFourth with 1, between CreateTakeOffSetAction (0) and
    /// GoToResourceAction (2).
    /// </summary>
    [RibbonGroup(RibbonGroup.CostEstimateResourcesFourth, 1)]
    [RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
    public class GoToDefinitionAction : GoToDefinitionActionBase
    {
        /// <summary>
        /// Receives the navigation strategies as one IEnumerable and passes the sequence on
        /// unchanged, so the choice among them, or what happens when it is empty, is decided
        /// outside this class.
        /// </summary>
        public GoToDefinitionAction(
        ExpertEstimation.Security.ISecurityProvider securityProvider,
            IModalDialogProvider modalDialogProvider,
            IEnumerable<IDefineNavigationStrategy<CostEstimateLineViewModel>> navigationStrategies,
            IProductEditionProvider productEditionProvider,
            GoToDefinitionViewModel.Factory goToDefinitionViewModelFactory)
         : base(securityProvider, modalDialogProvider, navigationStrategies, productEditionProvider, goToDefinitionViewModelFactory)
        {
        }
    }
}
