/*
 * Describes one estimate line in the code set item summary report. It carries the line number,
 * description, resource name and unit, nullable quantity, production, number, rate and total, and
 * the total split by labour, material, plant, subcontract and other, plus the styling flags from
 * IFormatReportItems.
 */
using System.Windows.Media;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary
{
    public class EstimateLineForCodeSetItemSummaryReportModel : IFormatReportItems
    {
        public int LineNumber { get; set; }
        
        public string Description { get; set; }

        public string ResourceName { get; set; }

        public string ResourceUnit { get; set; }
        
        public decimal? Quantity { get; set; }

        public decimal? Production { get; set; }

        public decimal? Number { get; set; }
        
        public decimal? Rate { get; set; }

        public decimal? Total { get; set; }

        public decimal? LabourTotal { get; set; }

        public decimal? MaterialTotal { get; set; }

        public decimal? PlantTotal { get; set; }

        public decimal? SubcontractTotal { get; set; }

        public decimal? OtherTotal { get; set; }
        
        /// <summary>
        /// GroupResource refers to a resource model whose CostEstimateLines list holds lines of
        /// this type, so the two can reference each other.
        /// </summary>
        public ResourceForCodeSetItemSummaryReportModel GroupResource { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }
        public bool IsItalics { get; set; }
        public bool IsUnderlined { get; set; }
        public Color? Highlight { get; set; }
    }
}
