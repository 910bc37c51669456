/*
 * Declares the Currency Analysis ribbon entry as a subclass of ReportViewRequestActionBase closed
 * over CurrencyAnalysisReportViewModel. Its caption, icon, placement, tooltip, key tip and
 * required privilege all come from attributes, and the class adds nothing beyond a constructor.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencyAnalysis;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
	/// <summary>
	/// The ForReportViewModel type repeats the base class's generic argument, so changing one
	/// without the other would point them at different report view models. Its group number 50 sits
	/// beside 40 for Currency Summary under the same parent, ViewProjectReportsParentAction.
	/// </summary>
	[RibbonCaption("Currency Analysis")]
	[RibbonGlyph("Report", IconSize.Forty)]
	[RibbonGroup(RibbonGroup.Reports, 50)]
	[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
	[RibbonToolTip("Prints the breakdown of value used throughout the project for each currency.")]
	[ForReportViewModel(typeof(CurrencyAnalysisReportViewModel))]
	[RibbonKeyTip("CAR")]
	[RibbonItemParent(typeof(ViewProjectReportsParentAction))]
	[Privilege(typeof(ViewCurrencyAnalysisReportPrivilege))]
	public class ViewCurrencyAnalysisReportAction : ReportViewRequestActionBase<CurrencyAnalysisReportViewModel>
	{
		/// <summary>
		/// Passes the event broker, security provider and product edition provider straight to the
		/// base class and keeps none of them itself.
		/// </summary>
		public ViewCurrencyAnalysisReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider): base(eventBroker, securityProvider, productEditionProvider) { }
	}
}
