/*
 * Declares the Group Resources ribbon entry under ViewResourcesReportsParentAction as a
 * constructor-only subclass of ReportViewRequestActionBase for GroupResourcesReportViewModel. Its
 * caption, icon, tooltip, key tip G, group number 1 and ViewGroupResourcesReportPrivilege are
 * given as attributes.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResource;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Resources;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
	/// <summary>
	/// Group number 1 is also used by Metric Details, but the two hang under different parents:
	/// ViewResourcesReportsParentAction here and ViewMetricsReportsParentAction there. The
	/// single-letter key tip G is shorter than the two- and three-letter tips of the other report
	/// actions.
	/// </summary>
	[RibbonKeyTip("G")]
	[RibbonToolTip("Prints the Group Resource Cost Estimate details of all Group Resources in the project.")]
	[RibbonCaption("Group Resources")]
	[ForReportViewModel(typeof(GroupResourcesReportViewModel))]
	[RibbonGlyph("Report", IconSize.Forty)]
	[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
	[RibbonItemParent(typeof(ViewResourcesReportsParentAction))]
	[RibbonGroup(RibbonGroup.Reports, 1)]
	[Privilege(typeof(ViewGroupResourcesReportPrivilege))]
	public class ViewGroupResourcesReportAction : ReportViewRequestActionBase<GroupResourcesReportViewModel>
	{
		/// <summary>
		/// Hands its three dependencies to the base constructor and stores nothing itself.
		/// </summary>
		public ViewGroupResourcesReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
			IProductEditionProvider productEditionProvider)
			: base(eventBroker, securityProvider, productEditionProvider) { }
	}
}
