/*
 * Exposes the Quotation Comparison Quoter Details report as a ribbon button. The class holds only
 * a constructor, so its behaviour is inherited from ReportViewRequestActionBase closed over
 * QuotationComparisonQuoteDetailsReportViewModel, and its attributes describe placement and
 * access.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The button takes group number 20 under ViewComparisonsReportsParentAction, between the
    /// Details action at 10 and the Independent Cost Estimate action at 25. It is gated by
    /// ViewQuotationComparisonQuoteDetailsReportPrivilege and reached with key tip "QD".
    /// </summary>
    [RibbonToolTip("Review the quotation properties of each Resource for each Quoter of a Quotation Comparison.")]
    [RibbonCaption("Quotation Comparison Quoter Details")]
    [Privilege(typeof(ViewQuotationComparisonQuoteDetailsReportPrivilege))]
    [RibbonGroup(RibbonGroup.Report_Report, 20)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonKeyTip("QD")]
    [RibbonItemParent(typeof(ViewComparisonsReportsParentAction))]
    [ForReportViewModel(typeof(QuotationComparisonQuoteDetailsReportViewModel))]
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    public class ViewQuotationComparisonQuoteDetailsReportAction : ReportViewRequestActionBase<QuotationComparisonQuoteDetailsReportViewModel>,  
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// All three services are forwarded unchanged to the base, with nothing stored locally.
        /// </summary>
        public ViewQuotationComparisonQuoteDetailsReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
