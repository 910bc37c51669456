/*
 * Exposes the Project Analysis report as a ribbon button. All behaviour is inherited from
 * ReportViewRequestActionBase bound to ProjectAnalysisReportViewModel. The attributes set the
 * button's placement, text, key tip and required privilege.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Project;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Under ViewProjectReportsParentAction this button takes group number 15. Its siblings under
    /// the same parent use 0 (Project Summary) and 10 (Project Notes). Access needs
    /// ViewProjectAnalysisReportPrivilege from the Project security namespace, the same namespace
    /// as the Project Summary privilege.
    /// </summary>
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [RibbonGroup(RibbonGroup.Report_Report, 15)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonKeyTip("PA")]
    [RibbonItemParent(typeof(ViewProjectReportsParentAction))]
    [RibbonToolTip("Print a detailed analysis of the costs, adjustments and margin breakdown within the project.")]
    [ForReportViewModel(typeof(ProjectAnalysisReportViewModel))]
    [Privilege(typeof(ViewProjectAnalysisReportPrivilege))]
    [RibbonCaption("Project Analysis")]
    public class ViewProjectAnalysisReportAction : ReportViewRequestActionBase<ProjectAnalysisReportViewModel>, 
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// The constructor only forwards the broker, security provider and edition provider to the
        /// base, in the same order the base expects.
        /// </summary>
        public ViewProjectAnalysisReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
