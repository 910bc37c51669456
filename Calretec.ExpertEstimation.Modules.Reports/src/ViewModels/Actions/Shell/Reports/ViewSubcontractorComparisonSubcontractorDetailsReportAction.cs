using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.SubcontractorComparisons;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Represents an action that generates a report containing details of
    /// selected subcontractors within a Subcontractor Comparison.
    /// </summary>
    [RibbonCaption("Subcontractor Comparison Subcontractor Details")]
    [RibbonGlyph("Report", IconSize.Small)]
    [ForReportViewModel(typeof(SubcontractorComparisonSubcontractorDetailsReportViewModel))]
    [RibbonGroup(RibbonGroup.ProjectReportingGroup, 50)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonKeyTip("SCSDR")]
    [RibbonItemParent(typeof(ViewComparisonsReportsParentAction))]
    [Privilege(typeof(ViewSubcontractorComparisonSubcontractorDetailsPrivilege))]
    [RibbonToolTip("Prints the details of selected subcontractors within a Subcontractor Comparison.")]
    public class ViewSubcontractorComparisonSubcontractorDetailsReportAction : ReportViewRequestActionBase<SubcontractorComparisonSubcontractorDetailsReportViewModel>, IButtonWithDescriptionAction, IRibbonAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSubcontractorComparisonSubcontractorDetailsReportAction"/> class.
        /// </summary>
        /// <param name="eventBroker">The main application event broker.</param>
        /// <param name="securityProvider">The client security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public ViewSubcontractorComparisonSubcontractorDetailsReportAction(IClientEventBroker eventBroker,
                                                                           ISecurityProvider securityProvider,
                                                                           IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
