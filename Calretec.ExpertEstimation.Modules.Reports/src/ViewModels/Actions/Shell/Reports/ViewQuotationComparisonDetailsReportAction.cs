/*
 * Exposes the Quotation Comparison Details report as a ribbon button. The class adds nothing
 * beyond attributes and a forwarding constructor, so the base ReportViewRequestActionBase for
 * QuotationComparisonDetailsReportViewModel handles the request.
 */
using System;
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The button takes group number 10 under ViewComparisonsReportsParentAction. The other
    /// comparison reports under that parent use 0, 20 and 25. The privilege is
    /// ViewQuotationComparisonDetailsReportPrivilege from the ProjectDetails security namespace,
    /// and the key tip is "QCDR".
    /// </summary>
    [RibbonCaption("Quotation Comparison Details")]
    [RibbonToolTip("Prints the details of a selected Quotation Comparison.")]
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [RibbonItemParent(typeof(ViewComparisonsReportsParentAction))]
    [RibbonGroup(RibbonGroup.Report_Report, 10)]
    [ForReportViewModel(typeof(QuotationComparisonDetailsReportViewModel))]
    [Privilege(typeof(ViewQuotationComparisonDetailsReportPrivilege))]
    [RibbonKeyTip("QCDR")]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    public class ViewQuotationComparisonDetailsReportAction : ReportViewRequestActionBase<QuotationComparisonDetailsReportViewModel>,  
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// The event broker, security provider and product edition provider are forwarded to the
        /// base and not kept here.
        /// </summary>
        public ViewQuotationComparisonDetailsReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
