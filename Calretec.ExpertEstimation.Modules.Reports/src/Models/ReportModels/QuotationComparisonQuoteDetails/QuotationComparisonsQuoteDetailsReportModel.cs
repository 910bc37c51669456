/*
 * Root model of the quote details report: the shared report fields from
 * ExpertEstimationReportModel plus every quotation comparison to print.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails
{
    public class QuotationComparisonsQuoteDetailsReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<QuotationComparisonReportModel> QuotationComparisons { get; set; }
    }
}
