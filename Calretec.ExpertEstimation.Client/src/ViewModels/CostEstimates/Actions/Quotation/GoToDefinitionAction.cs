/*
 * Declares the go-to-definition action for cost estimate lines on top of GoToDefinitionActionBase.
 * It receives every registered IDefineNavigationStrategy for CostEstimateLineViewModel as a
 * sequence and hands that sequence, with a dialog provider and a view model factory, to the base.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition;
using Calretec.ExpertEstimation.Client.ViewModels.GoToDefinition;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// Index 1 in COST_ESTIMATE_TOOLS puts this action between CreateTakeOffSetAction at 0 and
    /// GoToResourceAction at 2.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.COST_ESTIMATE_TOOLS, 1)]
    public class GoToDefinitionAction : GoToDefinitionActionBase
    {
        /// <summary>
        /// The strategy sequence is forwarded without enumeration or filtering. Whether the
        /// sequence is empty and how a strategy is picked are both left to the base.
        /// </summary>
        public GoToDefinitionAction(ISecurityProvider securityProvider, IModalDialogProvider modalDialogProvider,
            IEnumerable<IDefineNavigationStrategy<CostEstimateLineViewModel>> navigationStrategies,
            IProductEditionProvider productEditionProvider, GoToDefinitionViewModel.Factory goToDefinitionViewModelFactory)
            : base(securityProvider, modalDialogProvider, navigationStrategies, productEditionProvider, goToDefinitionViewModelFactory)
        {
        }
    }
}
