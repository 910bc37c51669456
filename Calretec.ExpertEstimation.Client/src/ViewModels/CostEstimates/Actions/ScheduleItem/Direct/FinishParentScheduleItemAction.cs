/*
 * Puts FinishParentScheduleItemActionBase on the ribbon of the direct cost schedule view. Unlike
 * LegacyFinishParentScheduleItemAction, it carries no Shortcut or InvisibleAction attribute.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
	/// <summary>
	/// Placed in CostEstimateScheduleItemActions with 2.
	/// </summary>
	[RibbonGroup(RibbonGroup.CostEstimateScheduleItemActions, 2)]
	[RibbonOwnerViewId(RibbonOwnerView.DirectCostSchedule)]
	public class FinishParentScheduleItemAction : FinishParentScheduleItemActionBase
	{
		/// <summary>
		/// Receives both the direct and the overhead cost schedule command services, plus user
		/// settings, and hands all six to the base unchanged. The Legacy actions take the same six
		/// in a different order, with the edition provider before user settings.
		/// </summary>
		public FinishParentScheduleItemAction(
			IClientEventBroker clientEventBroker, 
			IDirectCostScheduleCommandService directCostScheduleCommandService,
			IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
			ExpertEstimation.Security.ISecurityProvider securityProvider,
			IUserSettingsProvider userSettingsProvider,
			IProductEditionProvider productEditionProvider)
			: base(clientEventBroker, directCostScheduleCommandService, overheadCostScheduleCommandService, securityProvider, userSettingsProvider, productEditionProvider)
		{
		}
	}
}
