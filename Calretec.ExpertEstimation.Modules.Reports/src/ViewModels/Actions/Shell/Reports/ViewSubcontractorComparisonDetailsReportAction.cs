using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonDetails;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.SubcontractorComparisons;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Represents an action that generates a report containing details of
    /// Subcontractor Comparison.
    /// </summary>
    [RibbonKeyTip("SCDR")]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.ProjectReportingGroup, 40)]
    [RibbonItemParent(typeof(ViewComparisonsReportsParentAction))]
    [RibbonCaption("Subcontractor Comparison Details")]
    [RibbonToolTip("Prints the details of a Subcontractor Comparison.")]
    [Privilege(typeof(ViewSubcontractorsPrivilege))]
    [ForReportViewModel(typeof(SubcontractorComparisonDetailsReportViewModel))]
    [RibbonGlyph("Report", IconSize.Small)]
    public class ViewSubcontractorComparisonDetailsReportAction : ReportViewRequestActionBase<SubcontractorComparisonDetailsReportViewModel>, IButtonWithDescriptionAction, IRibbonAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSubcontractorComparisonDetailsReportAction"/> class.
        /// </summary>
        /// <param name="eventBroker">The main application event broker.</param>
        /// <param name="securityProvider">The client security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public ViewSubcontractorComparisonDetailsReportAction(IClientEventBroker eventBroker,
                                                              ISecurityProvider securityProvider,
                                                              IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
