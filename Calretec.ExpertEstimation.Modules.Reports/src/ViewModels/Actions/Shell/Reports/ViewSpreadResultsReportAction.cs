using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Spread;
using System.Linq;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Represents an action that generates a report containing spread items
    /// from the project.
    /// </summary>
    [RibbonKeyTip("SR")]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.ProjectReportingGroup, 0)]
    [RibbonItemParent(typeof(ViewSpreadingReportsParentAction))]
    [RibbonCaption("Spread Results")]
    [RibbonToolTip("Prints the Spread Results for the items included in the client’s schedule.")]
    [Privilege(typeof(ViewSpreadResultsReportPrivilege))]
    [ForReportViewModel(typeof(SpreadResultsReportViewModel))]
    [RibbonGlyph("Report", IconSize.Small)]
    public class ViewSpreadResultsReportAction : ReportViewRequestActionBase<SpreadResultsReportViewModel>, IButtonWithDescriptionAction, IRibbonAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSpreadResultsReportAction"/> class.
        /// </summary>
        /// <param name="eventBroker">The main application event broker.</param>
        /// <param name="securityProvider">The client security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public ViewSpreadResultsReportAction(IClientEventBroker eventBroker,
                                             ISecurityProvider securityProvider,
                                             IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
