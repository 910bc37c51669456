/*
 * Exposes the Metric Summary report as a ribbon button. The class body holds only a constructor,
 * so the behaviour for requesting the report comes from ReportViewRequestActionBase closed over
 * MetricSummaryReportViewModel. The attributes supply the caption, tooltip, placement and
 * privilege.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricSummary;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Metrics;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The type in ForReportViewModel matches the generic argument of the base class, as it does in
    /// every report action here, so change both together. Access is tied to
    /// ViewMetricReportPrivilege. The button sits under ViewMetricsReportsParentAction with group
    /// number 0 and key tip "MS".
    /// </summary>
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [RibbonGroup(RibbonGroup.Report_Report, 0)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonKeyTip("MS")]
    [RibbonToolTip("Prints the summary of selected Metrics in the Project.")]
    [ForReportViewModel(typeof(MetricSummaryReportViewModel))]
    [Privilege(typeof(ViewMetricReportPrivilege))]
    [RibbonItemParent(typeof(ViewMetricsReportsParentAction))]
    [RibbonCaption("Metric Summary")]
    public class ViewMetricSummaryReportAction : ReportViewRequestActionBase<MetricSummaryReportViewModel>, 
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// All three services go to the base constructor unchanged and no field is kept here, so
        /// any use of them happens in ReportViewRequestActionBase.
        /// </summary>
        public ViewMetricSummaryReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
