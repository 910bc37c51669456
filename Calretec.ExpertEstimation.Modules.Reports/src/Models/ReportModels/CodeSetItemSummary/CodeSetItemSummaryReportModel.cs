/*
 * Top-level model of the code set item summary report, adding to the shared report model the code
 * set's name, description, unit, rate, codes, resource type names and estimate-line visibility.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary
{
    using System.Collections.Generic;

    public class CodeSetItemSummaryReportModel : ExpertEstimationReportModel
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public IList<CodeForCodeSetItemSummaryReportModel> Codes { get; set; }

        public IList<string> ResourceTypeNames { get; set; }

        public bool ShowEstimateLines { get; set; }

        public string Unit { get; set; }

        public decimal? Rate { get; set; }
    }
}
