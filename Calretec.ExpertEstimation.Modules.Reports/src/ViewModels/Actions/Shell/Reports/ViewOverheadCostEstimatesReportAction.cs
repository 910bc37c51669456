/*
 * Exposes the Overhead Cost Estimates report as a ribbon button. Apart from its attributes, the
 * class only forwards its constructor arguments, so requesting the report is inherited from
 * ReportViewRequestActionBase for OverheadCostEstimatesReportViewModel.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.CostSchedule;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The button sits under ViewCostScheduleReportsParentAction with group number 3, while the
    /// Overhead Cost Summary action uses 1 under the same parent. It is gated by its own
    /// ViewOverheadCostEstimatesReportPrivilege, not the summary's privilege, although both
    /// privileges come from the CostSchedule security namespace.
    /// </summary>
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [RibbonGroup(RibbonGroup.Report_Report, 3)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonKeyTip("OCE")]
    [RibbonToolTip("Prints the items included in the Overhead Cost Summary window with their associated cost estimates.")]
    [ForReportViewModel(typeof(OverheadCostEstimatesReportViewModel))]
    [Privilege(typeof(ViewOverheadCostEstimatesReportPrivilege))]
    [RibbonItemParent(typeof(ViewCostScheduleReportsParentAction))]
    [RibbonCaption("Overhead Cost Estimates")]
    public class ViewOverheadCostEstimatesReportAction : ReportViewRequestActionBase<OverheadCostEstimatesReportViewModel>,
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// The event broker, security provider and edition provider are passed through to the base
        /// without being stored or checked here.
        /// </summary>
        public ViewOverheadCostEstimatesReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
