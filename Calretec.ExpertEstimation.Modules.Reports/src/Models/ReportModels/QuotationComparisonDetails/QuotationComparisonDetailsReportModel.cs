/*
 * Holds one quotation comparison for the details report: its name and description, plus the
 * quoters that quoted against it, each as a separate row model.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonDetails
{
    public class QuotationComparisonDetailsReportModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public IEnumerable<QuotationComparisonDetailsReportQuoterModel> Quoters { get; set; }
    }
}
