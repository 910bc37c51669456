/*
 * Binds the go-to-line behavior of CostEstimateGotoLineActionBase to the cost-estimate view
 * without overriding anything. The event broker, modal dialog provider, security provider and
 * product-edition provider are passed to the base constructor in the order they are declared.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;

/// <summary>
/// Puts the action in the SearchGroup, ranked by the GoToLineAction ordinal cast to int.
/// </summary>
[RibbonOwnerViewId(OwnerViewIdConstants.CostEstimateViewId)]
[RibbonGroup(RibbonGroup.SearchGroup, (int)ActionsPositioningOrdinals.GoToLineAction)]
public class GoToLineAction(IClientEventBroker clientEventBroker, IModalDialogProvider modalDialogProvider, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
    : CostEstimateGotoLineActionBase(clientEventBroker, modalDialogProvider, securityProvider, productEditionProvider)
{
}
