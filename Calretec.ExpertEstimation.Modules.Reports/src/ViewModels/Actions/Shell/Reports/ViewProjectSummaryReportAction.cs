/*
 * Exposes the Project Summary report as a ribbon button. The class is only attributes plus a
 * constructor, so requesting the report is inherited from ReportViewRequestActionBase closed over
 * ProjectSummaryReportViewModel.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectSummary;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Project;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The button takes group number 0 under ViewProjectReportsParentAction, ahead of Project Notes
    /// at 10 and Project Analysis at 15 under that parent. It requires
    /// ViewProjectSummaryReportPrivilege and uses key tip "PS".
    /// </summary>
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonItemParent(typeof(ViewProjectReportsParentAction))]
    [RibbonGroup(RibbonGroup.Report_Report, 0)]
    [RibbonCaption("Project Summary")]
    [RibbonKeyTip("PS")]
    [RibbonToolTip("Prints an overview of the estimated costs and margin included in the project.")]
    [ForReportViewModel(typeof(ProjectSummaryReportViewModel))]
    [Privilege(typeof(ViewProjectSummaryReportPrivilege))]
    public class ViewProjectSummaryReportAction : ReportViewRequestActionBase<ProjectSummaryReportViewModel>,  
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// Dependencies pass unchanged to the base constructor, and no state is held in this
        /// subclass.
        /// </summary>
        public ViewProjectSummaryReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
