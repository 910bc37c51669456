/*
 * Declares the Metric Details ribbon entry under ViewMetricsReportsParentAction as a subclass of
 * ReportViewRequestActionBase for MetricDetailsReportViewModel. Its placement, text, key tip MD
 * and privilege come from attributes, and the body has only a constructor.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricDetails;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Metrics;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
	/// <summary>
	/// The privilege type ViewMetricReportPrivilege, from Security.Reports.Metrics, has a general
	/// metric name rather than one tied to Metric Details. The owner view id is the same string as
	/// in the other report actions.
	/// </summary>
	[RibbonKeyTip("MD")]
	[RibbonToolTip("Prints the calculation sheet of selected Metrics in the Project.")]
	[RibbonCaption("Metric Details")]
	[ForReportViewModel(typeof(MetricDetailsReportViewModel))]
	[RibbonGlyph("Report", IconSize.Forty)]
	[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
	[RibbonItemParent(typeof(ViewMetricsReportsParentAction))]
	[RibbonGroup(RibbonGroup.Reports, 1)]
	[Privilege(typeof(ViewMetricReportPrivilege))]
	public class ViewMetricDetailsReportAction : ReportViewRequestActionBase<MetricDetailsReportViewModel>
	{
		/// <summary>
		/// Passes the event broker, security provider and product edition provider through to the
		/// base class unchanged.
		/// </summary>
		public ViewMetricDetailsReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider) : base(eventBroker, securityProvider,
				productEditionProvider) { }
	}
}
