/*
 * Describes a resource grouping in the code set item summary report. It holds a name and unit, the
 * estimate lines listed beneath the resource, and the exclusion and styling flags required by
 * IFormatReportItems.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary
{
    public class ResourceForCodeSetItemSummaryReportModel : IFormatReportItems
    {
        public string Name { get; set; }

        public string Unit { get; set; }
        
        public IList<EstimateLineForCodeSetItemSummaryReportModel> CostEstimateLines { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }
        public bool IsItalics { get; set; }
        public bool IsUnderlined { get; set; }
        public Color? Highlight { get; set; }
    }
}
