/*
 * Nullable overall total, with labour, material, plant, subcontract and other totals, for one code
 * in the code set resources report.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetResource
{
    public class CodeTotalSummary
    {
        public decimal? Total { get; set; }
        
        public decimal? LabourTotal { get; set; }
        
        public decimal? MaterialTotal { get; set; }
        
        public decimal? PlantTotal { get; set; }
        
        public decimal? SubcontractTotal { get; set; }
        
        public decimal? OtherTotal { get; set; }
    }
}
