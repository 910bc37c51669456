/*
 * Describes one resource row under a code in the code set resources report: its name, description,
 * quantity, unit, rate and total, with the total split across labour, material, plant, subcontract
 * and other.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetResource
{
    public class ResourceForCodeSetResourcesReportModel
    {
        public string Name { get; set; }
        
        public string Description { get; set; }

        public decimal? Quantity { get; set; }

        public string Unit { get; set; }

        public decimal? Rate { get; set; }

        public decimal? Total { get; set; }

        public decimal? LabourTotal { get; set; }

        public decimal? MaterialTotal { get; set; }

        public decimal? PlantTotal { get; set; }

        public decimal? SubcontractTotal { get; set; }

        public decimal? OtherTotal { get; set; }
    }
}
