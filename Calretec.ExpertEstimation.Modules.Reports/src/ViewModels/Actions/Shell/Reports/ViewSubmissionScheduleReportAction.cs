using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubmissionSchedule;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Submission;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Represents an action that generates a report containing submission items
    /// from the project.
    /// </summary>
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonItemParent(typeof(ViewSubmissionReportsParentAction))]
    [RibbonKeyTip("SS")]
    [RibbonGroup(RibbonGroup.ProjectReportingGroup, 0)]
    [Privilege(typeof(ViewSubmissionSchedulePrivilege))]
    [RibbonCaption("Submission Schedule")]
    [RibbonToolTip("Prints the sell rates and totals for the items included in the client’s schedule.")]
    [ForReportViewModel(typeof(SubmissionScheduleReportViewModel))]
    [RibbonGlyph("Report", IconSize.Small)]
    public class ViewSubmissionScheduleReportAction : ReportViewRequestActionBase<SubmissionScheduleReportViewModel>, IButtonWithDescriptionAction, IRibbonAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSubmissionScheduleReportAction"/> class.
        /// </summary>
        /// <param name="eventBroker">The main application event broker.</param>
        /// <param name="securityProvider">The client security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public ViewSubmissionScheduleReportAction(IClientEventBroker eventBroker,
                                                  ISecurityProvider securityProvider,
                                                  IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
