/*
 * Nullable rate, total, and labour, material, plant, subcontract and other totals that summarise
 * one schedule item in the code set item summary report.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary
{
    public class ScheduleItemTotalSummaryModel
    {
        public decimal? Rate { get; set; }

        public decimal? Total { get; set; }

        public decimal? LabourTotal { get; set; }

        public decimal? MaterialTotal { get; set; }

        public decimal? PlantTotal { get; set; }

        public decimal? SubcontractTotal { get; set; }

        public decimal? OtherTotal { get; set; }
    }
}
