/*
 * Root model of the details report; it takes the common report fields from
 * ExpertEstimationReportModel and adds the list of comparisons to print.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonDetails
{
    public class QuotationComparisonsDetailsReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<QuotationComparisonDetailsReportModel> Comparisons { get; set; }
    }
}
