/*
 * Wires the table-view column chooser base action to the cost-estimate view. The body is empty, so
 * the event broker, security provider and product-edition provider are used only by
 * OpenColumnChooserActionTableViewBase.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;

/// <summary>
/// Registered under the PopUpPanel group at the OpenColumnChooser ordinal, cast to int for the
/// attribute.
/// </summary>
[RibbonOwnerViewId(OwnerViewIdConstants.CostEstimateViewId)]
[RibbonGroup(RibbonGroup.PopUpPanel, (int)ActionsPositioningOrdinals.OpenColumnChooser)]
public class OpenColumnChooserAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : OpenColumnChooserActionTableViewBase(clientEventBroker, securityProvider, productEditionProvider)
{

}
