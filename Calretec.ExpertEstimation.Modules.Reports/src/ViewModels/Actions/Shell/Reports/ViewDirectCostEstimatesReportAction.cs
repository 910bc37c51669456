/*
 * Declares the Direct Cost Estimates ribbon entry, grouped under
 * ViewCostScheduleReportsParentAction, as a subclass of ReportViewRequestActionBase for
 * DirectCostEstimatesReportViewModel. Every distinguishing detail is an attribute, and the body
 * holds only a constructor.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.CostSchedule;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
	/// <summary>
	/// Its group number 2 and key tip DCE set it apart from Direct Cost Summary, which uses 0 and
	/// DCS under the same parent. The tooltip refers to the Direct Cost Summary window even though
	/// this action opens the estimates report.
	/// </summary>
	[RibbonToolTip("Prints the items included in the Direct Cost Summary window with their associated cost estimates.")]
	[RibbonItemParent(typeof(ViewCostScheduleReportsParentAction))]
	[Privilege(typeof(ViewDirectCostEstimatesReportPrivilege))]
	[RibbonKeyTip("DCE")]
	[ForReportViewModel(typeof(DirectCostEstimatesReportViewModel))]
	[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
	[RibbonGlyph("Report", IconSize.Forty)]
	[RibbonGroup(RibbonGroup.Reports, 2)]
	[RibbonCaption("Direct Cost Estimates")]
	public class ViewDirectCostEstimatesReportAction : ReportViewRequestActionBase<DirectCostEstimatesReportViewModel>
	{
		/// <summary>
		/// Takes the same three services as the other report actions and hands them unchanged to
		/// the base class.
		/// </summary>
		public ViewDirectCostEstimatesReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(eventBroker, securityProvider, productEditionProvider) { }
	}
}
