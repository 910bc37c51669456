/*
 * Describes one schedule item listed under a code in the code set item summary report. It holds
 * the item's number, description, unit and quantity, its estimate lines and total summary rows,
 * and the EstimateRepresents value for its cost estimate total. It also carries an overhead flag
 * and the styling flags from IFormatReportItems.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary
{
    public class ScheduleItemForCodeSetItemSummaryReportModel : IFormatReportItems
    {
        public bool IsOverhead { get; set; }

        public int LineNumber { get; set; }

        public string ItemNumber { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public decimal? Quantity { get; set; }
        
        public IList<EstimateLineForCodeSetItemSummaryReportModel> EstimateLines { get; set; }
        
        public IList<ScheduleItemTotalSummaryModel> TotalSummary { get; set; }
        
        public EstimateRepresents CostEstimateTotalRepresents { get; set; }
        
        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }
        public bool IsItalics { get; set; }
        public bool IsUnderlined { get; set; }
        public Color? Highlight { get; set; }
    }
}
