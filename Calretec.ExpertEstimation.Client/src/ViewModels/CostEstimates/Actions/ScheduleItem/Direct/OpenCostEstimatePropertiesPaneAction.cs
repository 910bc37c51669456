/*
 * Attaches OpenCostEstimatePropertiesPaneActionBase to the cost-estimate view as it stands,
 * overriding no member. The security provider, product-edition provider and event broker go to the
 * base constructor in the order they are declared.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;

/// <summary>
/// Listed in the OperationHelp group at the OpenCostEstimatePropertiesPane ordinal.
/// </summary>
[RibbonOwnerViewId(OwnerViewIdConstants.CostEstimateViewId)]
[RibbonGroup(RibbonGroup.OperationHelp, (int)ActionsPositioningOrdinals.OpenCostEstimatePropertiesPane)]
public class OpenCostEstimatePropertiesPaneAction(ISecurityProvider securityProvider,
    IProductEditionProvider productEditionProvider, IClientEventBroker clientEventBroker)
    : OpenCostEstimatePropertiesPaneActionBase(securityProvider, productEditionProvider, clientEventBroker)
{
}
