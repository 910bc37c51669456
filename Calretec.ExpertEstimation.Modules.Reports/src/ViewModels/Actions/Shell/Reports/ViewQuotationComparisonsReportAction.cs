/*
 * Exposes the Quotation Comparisons list report as a ribbon button. The behaviour is inherited
 * from ReportViewRequestActionBase for QuotationComparisonsReportViewModel, and the attributes set
 * its text, placement and required privilege.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Group number 0 under ViewComparisonsReportsParentAction gives it the lowest number among the
    /// comparison reports, the others using 10, 20 and 25. Like them, its privilege,
    /// ViewQuotationComparisonsReportPrivilege, comes from the ProjectDetails security namespace.
    /// Its key tip is "QCR".
    /// </summary>
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [RibbonItemParent(typeof(ViewComparisonsReportsParentAction))]
    [RibbonCaption("Quotation Comparisons")]
    [RibbonToolTip("Prints a list of the Quotation Comparisons found in the current project.")]
    [RibbonGroup(RibbonGroup.Report_Report, 0)]
    [Privilege(typeof(ViewQuotationComparisonsReportPrivilege))]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonKeyTip("QCR")]
    [ForReportViewModel(typeof(QuotationComparisonsReportViewModel))]
    public class ViewQuotationComparisonsReportAction : ReportViewRequestActionBase<QuotationComparisonsReportViewModel>,  
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// The constructor passes the broker, security provider and edition provider directly to
        /// the base class and has no body of its own.
        /// </summary>
        public ViewQuotationComparisonsReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
