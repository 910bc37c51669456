/*
 * Offers go-to-definition for cost estimate lines in the subcontractor view.
 * GoToDefinitionActionBase receives the navigation strategies, the modal dialog provider and the
 * GoToDefinitionViewModel factory, and holds the behaviour.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition;
using Calretec.ExpertEstimation.Client.ViewModels.GoToDefinition;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item carries 1 in CostEstimateLeft, after CreateTakeOffSetAction at 0.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.CostEstimateLeft, 1)]
public class GoToDefinitionAction : GoToDefinitionActionBase
{
    /// <summary>
    /// navigationStrategies is typed to CostEstimateLineViewModel and passed whole to the base
    /// class. As a result, this type has no say over which strategies are registered.
    /// </summary>
    public GoToDefinitionAction(
        ISecurityProvider securityProvider,
        IModalDialogProvider modalDialogProvider,
        IEnumerable<IDefineNavigationStrategy<CostEstimateLineViewModel>> navigationStrategies,
        IProductEditionProvider productEditionProvider,
        GoToDefinitionViewModel.Factory goToDefinitionViewModelFactory) 
        : base(
            securityProvider,
            modalDialogProvider,
            navigationStrategies,
            productEditionProvider,
            goToDefinitionViewModelFactory)
    {
    }
}
