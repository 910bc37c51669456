using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.UserColumns;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Represents an action that generates a report containing user defined columns report.
    /// </summary>
    [RibbonKeyTip("UDC")]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.ProjectReportingGroup, 20)]
    [RibbonGlyph("Report", IconSize.Small)]
    [RibbonCaption("User Defined Column Report")]
    [ForReportViewModel(typeof(UserDefinedColumnsReportViewModel))]
    [Privilege(typeof(ViewUserDefinedColumnReportPrivilege))]
    [RibbonItemParent(typeof(ViewProjectReportsParentAction))]
    [RibbonToolTip("Prints the results of the User Defined Column Analysis.")]
    public class ViewUserDefinedColumnReportReportAction : ReportViewRequestActionBase<UserDefinedColumnsReportViewModel>, IButtonWithDescriptionAction, IRibbonAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewUserDefinedColumnReportReportAction"/> class.
        /// </summary>
        /// <param name="eventBroker">The main application event broker.</param>
        /// <param name="securityProvider">The client security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public ViewUserDefinedColumnReportReportAction(IClientEventBroker eventBroker,
                                                       ISecurityProvider securityProvider,
                                                       IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
