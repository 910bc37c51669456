/*
 * Exposes the Overhead Cost Summary report as a ribbon button. The attributes describe how the
 * button is shown and gated, and the inherited ReportViewRequestActionBase for
 * OverheadCostSummaryReportViewModel does the work, since the class adds no members of its own.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.OverheadCostSummary;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.CostSchedule;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The attributes list the parent first, but they carry the same kinds of settings as their
    /// sibling actions. These are the cost-schedule parent, group number 1 (the Overhead Cost
    /// Estimates action uses 3), key tip "OCS" and the distinct
    /// ViewOverheadCostSummaryReportPrivilege.
    /// </summary>
    [RibbonItemParent(typeof(ViewCostScheduleReportsParentAction))]
    [RibbonCaption("Overhead Cost Summary")]
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [RibbonGroup(RibbonGroup.Report_Report, 1)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonToolTip("Prints the items included in the Overhead Cost Summary window.")]
    [ForReportViewModel(typeof(OverheadCostSummaryReportViewModel))]
    [Privilege(typeof(ViewOverheadCostSummaryReportPrivilege))]
    [RibbonKeyTip("OCS")]
    public class ViewOverheadCostSummaryReportAction : ReportViewRequestActionBase<OverheadCostSummaryReportViewModel>,
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// The three services are passed straight to the base constructor, and this class keeps no
        /// reference to them.
        /// </summary>
        public ViewOverheadCostSummaryReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
