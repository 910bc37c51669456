/*
 * Adds no members of its own: the primary constructor only passes the security and product-edition
 * providers to CreateActionBase, so all behavior lives in that base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct;

/// <summary>
/// Ties the action to the cost-estimate view and the ContractLinesEdit group at the CreateAction
/// ordinal.
/// </summary>
[RibbonOwnerViewId(OwnerViewIdConstants.CostEstimateViewId)]
[RibbonGroup(RibbonGroup.ContractLinesEdit, (int)ActionsPositioningOrdinals.CreateAction)]
public class CreateAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
    : CreateActionBase(securityProvider, productEditionProvider)
{
}
