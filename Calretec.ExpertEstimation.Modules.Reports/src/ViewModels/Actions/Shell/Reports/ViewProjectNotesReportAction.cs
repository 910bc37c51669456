/*
 * Exposes the Project Notes report as a ribbon button, backed by the inherited
 * ReportViewRequestActionBase for ProjectNotesReportViewModel. Unlike the other report actions
 * here, it also declares a minimum product edition in addition to its privilege.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectNotes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// MinimumProductEdition with Editions.ApplicationWithAnalytics appears on this action only.
    /// The privilege is ViewProjectNotesReportPrivilege from the ProjectDetails security namespace,
    /// although the button is placed under ViewProjectReportsParentAction with group number 10 and
    /// key tip "PNR".
    /// </summary>
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [ForReportViewModel(typeof(ProjectNotesReportViewModel))]
    [Privilege(typeof(ViewProjectNotesReportPrivilege))]
    [MinimumProductEdition(Editions.ApplicationWithAnalytics)]
    [RibbonGroup(RibbonGroup.Report_Report, 10)]
    [RibbonCaption("Project Notes")]
    [RibbonKeyTip("PNR")]
    [RibbonItemParent(typeof(ViewProjectReportsParentAction))]
    [RibbonToolTip("Prints the Project Notes that have been added to the project.")]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    public class ViewProjectNotesReportAction : ReportViewRequestActionBase<ProjectNotesReportViewModel>,
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// The edition provider received here goes to the base along with the other two services,
        /// and this class never reads it itself.
        /// </summary>
        public ViewProjectNotesReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
