/*
 * Adds no behavior of its own: it puts the shared report refresh action from ViewModels.Actions on
 * the ribbon of one view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.DirectCostSummary.Actions
{
	/// <summary>
	/// Order 0 places this action ahead of the save-configuration action, which uses order 1 in the
	/// same group with the same owner view ID.
	/// </summary>
	[RibbonGroup(RibbonGroup.ReportsDefault, order: 0)]
	[RibbonOwnerViewId("C0DF4166-E493-4E39-811F-36484A8E1094")]
	public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
	{
		/// <summary>
		/// Hands the three dependencies unchanged to the base constructor.
		/// </summary>
		public RefreshDataAction(
			IClientEventBroker clientEventBroker,
			ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider) : base(
			clientEventBroker,
			securityProvider,
			productEditionProvider)
		{
		}
	}
}
