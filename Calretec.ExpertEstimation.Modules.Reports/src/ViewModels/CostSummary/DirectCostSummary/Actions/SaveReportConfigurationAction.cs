/*
 * Puts the shared save-report-configuration action on the ribbon of the view that also carries the
 * refresh action, and inherits all of its behavior from ViewModels.Actions.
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
	/// Order 1 follows the refresh action's order 0 in ReportsDefault, and the owner view ID is the
	/// same string the refresh action uses.
	/// </summary>
	[RibbonGroup(RibbonGroup.ReportsDefault, order: 1)]
	[RibbonOwnerViewId("C0DF4166-E493-4E39-811F-36484A8E1094")]
	public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
	{
		/// <summary>
		/// Passes the three dependencies straight to the base constructor and does no setup of its
		/// own.
		/// </summary>
		public SaveReportConfigurationAction(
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
