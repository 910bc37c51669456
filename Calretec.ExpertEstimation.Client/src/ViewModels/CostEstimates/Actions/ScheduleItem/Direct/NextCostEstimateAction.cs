/*
 * Exposes NextCostEstimateActionBase for the cost-estimate view without extra logic. The security
 * provider, event broker and product-edition provider are forwarded in that order, so this
 * argument list must change whenever the base signature does.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;

/// <summary>
/// Registered in the SearchGroup at the NextCostEstimateAction ordinal.
/// </summary>
[RibbonOwnerViewId(OwnerViewIdConstants.CostEstimateViewId)]
[RibbonGroup(RibbonGroup.SearchGroup, (int)ActionsPositioningOrdinals.NextCostEstimateAction)]
public class NextCostEstimateAction(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker, IProductEditionProvider productEditionProvider) : NextCostEstimateActionBase(securityProvider, clientEventBroker, productEditionProvider)
{
}
