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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Represents an action that generates the Take Off Calculations report.
    /// </summary>
    [RibbonItemParent(typeof(ViewProjectReportsParentAction))]
    [RibbonKeyTip("TOC")]
    [RibbonGroup(RibbonGroup.ProjectReportingGroup, 30)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonCaption("Take Off Calculations")]
    [RibbonToolTip("Prints Take Off Calculations defined in the project.")]
    [ForReportViewModel(typeof(TakeOffCalculationsReportViewModel))]
    [Privilege(typeof(ViewTakeOffCalculationsReportPrivilege))]
    [RibbonGlyph("Report", IconSize.Small)]
    [MinimumProductEdition(Editions.Professional)]
    public class ViewTakeOffCalculationsReportAction : ReportViewRequestActionBase<TakeOffCalculationsReportViewModel>, IButtonWithDescriptionAction, IRibbonAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewTakeOffCalculationsReportAction"/> class.
        /// </summary>
        /// <param name="eventBroker">The main application event broker.</param>
        /// <param name="securityProvider">The client security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public ViewTakeOffCalculationsReportAction(IClientEventBroker eventBroker,
                                                   ISecurityProvider securityProvider,
                                                   IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
