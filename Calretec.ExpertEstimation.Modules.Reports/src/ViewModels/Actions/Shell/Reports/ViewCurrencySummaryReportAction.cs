/*
 * Declares the Currency Summary ribbon entry as a constructor-only subclass of
 * ReportViewRequestActionBase for CurrencySummaryReportViewModel. Its visible text, icon,
 * position, key tip, parent menu and privilege all come from attributes.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencySummary;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Project;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
	/// <summary>
	/// The owner view id string is the same in every report action here, and the parent is
	/// ViewProjectReportsParentAction, as for Currency Analysis. The privilege comes from the
	/// Security.Reports.Project namespace, whereas Currency Analysis uses ProjectDetails.
	/// </summary>
	[RibbonGlyph("Report", IconSize.Forty)]
	[RibbonGroup(RibbonGroup.Reports, 40)]
	[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
	[RibbonCaption("Currency Summary")]
	[RibbonToolTip("Prints the values of currencies included in the project.")]
	[RibbonKeyTip("CS")]
	[RibbonItemParent(typeof(ViewProjectReportsParentAction))]
	[ForReportViewModel(typeof(CurrencySummaryReportViewModel))]
	[Privilege(typeof(ViewCurrencySummaryReportPrivilege))]
	public class ViewCurrencySummaryReportAction : ReportViewRequestActionBase<CurrencySummaryReportViewModel>
	{
		/// <summary>
		/// Only forwards its three injected services to the base constructor.
		/// </summary>
		public ViewCurrencySummaryReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
			: base(eventBroker, securityProvider, productEditionProvider) { }
	}
}
