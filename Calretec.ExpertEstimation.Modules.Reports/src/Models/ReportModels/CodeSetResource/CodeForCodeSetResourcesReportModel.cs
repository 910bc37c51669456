/*
 * Describes one code in the code set resources report: its path, description, quantity, unit,
 * rate, a single total summary and the resources it uses.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetResource
{
    public class CodeForCodeSetResourcesReportModel
    {
        public string Path { get; set; }
        
        public string Description { get; set; }

        public decimal? Quantity { get; set; }

        public string Unit { get; set; }

        public decimal? Rate { get; set; }

        public CodeTotalSummary TotalSummary { get; set; }

        public ResourceForCodeSetResourcesReportModel[] Resources { get; set; }
    }
}
