/*
 * Exposes the Quotation Comparison Independent Cost Estimate report as a ribbon button. The class
 * only declares attributes and passes its services to ReportViewRequestActionBase, bound to
 * QuotationComparisonIndependentCostEstimateReportViewModel, which supplies the behaviour.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// This action has the highest group number among the comparison reports under
    /// ViewComparisonsReportsParentAction: 25, against 0, 10 and 20 for the others. Access needs
    /// ViewQuotationComparisonIndependentCostEstimateReportPrivilege, and the key tip is "QI".
    /// </summary>
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [ForReportViewModel(typeof(QuotationComparisonIndependentCostEstimateReportViewModel))]
    [Privilege(typeof(ViewQuotationComparisonIndependentCostEstimateReportPrivilege))]
    [RibbonToolTip("Prints the details of selected Independent Cost Estimates within a Quotation Comparison.")]
    [RibbonCaption("Quotation Comparison Independent Cost Estimate")]
    [RibbonGroup(RibbonGroup.Report_Report, 25)]
    [RibbonItemParent(typeof(ViewComparisonsReportsParentAction))]
    [RibbonKeyTip("QI")]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    public class ViewQuotationComparisonIndependentCostEstimateReportAction : ReportViewRequestActionBase<QuotationComparisonIndependentCostEstimateReportViewModel>,  
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// The broker parameter is named clientEventBroker here, unlike the sibling actions, but it
        /// is passed in the same first position to the base constructor as the others.
        /// </summary>
        public ViewQuotationComparisonIndependentCostEstimateReportAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
