/*
 * Declares the Direct Cost Summary ribbon entry as ReportViewRequestActionBase closed over
 * DirectCostSummaryReportViewModel. It is shown under ViewCostScheduleReportsParentAction, guarded
 * by ViewDirectCostSummaryReportPrivilege, and has no logic of its own.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.DirectCostSummary;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.CostSchedule;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
	/// <summary>
	/// Group number 0 is the lowest of the cost schedule actions shown here, since Direct Cost
	/// Estimates uses 2. The ForReportViewModel type names the same view model as the generic
	/// argument on the class line.
	/// </summary>
	[RibbonToolTip("Prints the items included in the Direct Cost Summary window.")]
	[RibbonItemParent(typeof(ViewCostScheduleReportsParentAction))]
	[RibbonKeyTip("DCS")]
	[Privilege(typeof(ViewDirectCostSummaryReportPrivilege))]
	[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
	[ForReportViewModel(typeof(DirectCostSummaryReportViewModel))]
	[RibbonGroup(RibbonGroup.Reports, 0)]
	[RibbonCaption("Direct Cost Summary")]
	[RibbonGlyph("Report", IconSize.Forty)]
	public class ViewDirectCostSummaryReportAction : ReportViewRequestActionBase<DirectCostSummaryReportViewModel>
	{
		/// <summary>
		/// Forwards the injected event broker, security provider and product edition provider to
		/// the base.
		/// </summary>
		public ViewDirectCostSummaryReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(eventBroker, securityProvider, productEditionProvider) { }
	}
}
