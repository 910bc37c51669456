/*
 * An empty subclass of InsertLineParentActionBase whose constructor passes on the security and
 * product-edition providers exactly as it receives them.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;

/// <summary>
/// Placed in the SearchGroup and ordered by the InsertParentLineAction value of
/// ActionsPositioningOrdinals.
/// </summary>
[RibbonOwnerViewId(OwnerViewIdConstants.CostEstimateViewId)]
[RibbonGroup(RibbonGroup.SearchGroup, (int)ActionsPositioningOrdinals.InsertParentLineAction)]
public class InsertLineParentAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
    : InsertLineParentActionBase(securityProvider, productEditionProvider)
{
}
