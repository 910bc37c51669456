/*
 * Describes a group resource in the cost estimate report. It holds the resource's name,
 * description, unit, use in project and base quantity, the cost estimate lines it contains, and
 * its calculation mode. It also carries the exclusion and text styling flags required by
 * IFormatReportItems.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
    using System.Collections.Generic;
    using System.Windows.Media;
    using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
    using Calretec.ExpertEstimation.Enums;

    public class GroupResourceReportModel : IFormatReportItems
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public decimal? UseInProject { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }
        public bool IsItalics { get; set; }
        public bool IsUnderlined { get; set; }
        public Color? Highlight { get; set; }

        /// <summary>
        /// BaseQuantity is nullable, so a group resource may carry no base quantity.
        /// </summary>
        public decimal? BaseQuantity { get; set; }

        public IList<CostEstimateLineReportModel> CostEstimateLines { get; set; }

        public CostEstimateCalculationMode CostEstimateCalulationMode { get; set; }
    }
}
