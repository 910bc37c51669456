using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisons;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.SubcontractorComparisons;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Represents an action that generates a report containing subcontractor comparison.
    /// </summary>
    [RibbonKeyTip("SCR")]
    [RibbonItemParent(typeof(ViewComparisonsReportsParentAction))]
    [RibbonGroup(RibbonGroup.ProjectReportingGroup, 30)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonCaption("Subcontractor Comparison")]
    [RibbonGlyph("Report", IconSize.Small)]
    [ForReportViewModel(typeof(SubcontractorComparisonsReportViewModel))]
    [Privilege(typeof(ViewSubcontractorComparisonsPrivilege))]
    [RibbonToolTip("Prints a list of the Subcontractor Comparisons found in the current project.")]
    public class ViewSubcontractorComparisonReportAction : ReportViewRequestActionBase<SubcontractorComparisonsReportViewModel>, IButtonWithDescriptionAction, IRibbonAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSubcontractorComparisonReportAction"/> class.
        /// </summary>
        /// <param name="eventBroker">The main application event broker.</param>
        /// <param name="securityProvider">The client security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public ViewSubcontractorComparisonReportAction(IClientEventBroker eventBroker,
                                                       ISecurityProvider securityProvider,
                                                       IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
