/*
 * Root model of the comparisons summary report; it adds the row list to the common report fields.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisons
{
    public class QuotationComparisonsReportModel : ExpertEstimationReportModel
    {
        public IEnumerable<QuotationComparisonsReportItemModel> Comparisons { get; set; }
    }
}
