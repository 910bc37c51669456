/*
 * Describes one code in the code set item summary report: its name, path, description, quantity,
 * unit and rate, the schedule items under it and its total summary rows.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary
{
    using System.Collections.Generic;

    public class CodeForCodeSetItemSummaryReportModel
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public string Description { get; set; }

        public decimal? Quantity { get; set; }

        public string Unit { get; set; }

        public decimal? Rate { get; set; }

        public IList<ScheduleItemForCodeSetItemSummaryReportModel> ScheduleItems { get; set; }

        public IList<CodeTotalSummaryModel> TotalSummary { get; set; }
    }
}
