/*
 * Bundles one comparison's name and description with all of its quotes for the quote details
 * report, plus a SortByResource flag that the report reads.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonQuoteDetails
{
    public class QuotationComparisonReportModel
    {
        public string ComparisonName { get; set; }
        public string Description { get; set; }
        public bool SortByResource { get; set; }
        public IEnumerable<QuotationComparisonQuoteDetailsReportModel> Quotes { get; set; }
    }
}
