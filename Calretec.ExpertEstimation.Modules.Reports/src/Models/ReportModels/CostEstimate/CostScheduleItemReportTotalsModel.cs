/*
 * Nullable estimated rate, estimated total and labour, material, plant, subcontract and other
 * totals for one cost schedule item, with its calculation mode held as text.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
    public class CostScheduleItemReportTotalsModel
    {
        public decimal? EstimatedRate { get; set; }
        public decimal? EstimatedTotal { get; set; }
        public decimal? LabourTotal { get; set; }
        public decimal? MaterialTotal { get; set; }
        public decimal? PlantTotal { get; set; }
        public decimal? SubcontractTotal { get; set; }
        public decimal? OtherTotal { get; set; }
        public string CostEstimateCalculationMode { get; set; }
    }
}
