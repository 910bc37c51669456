/*
 * One line of a metric's calculation sheet. It holds a line number, description, formula and
 * resulting total, plus the formatting flags required by IFormatReportItems; Color here is the WPF
 * media colour type.
 */
using System.Windows.Media;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricDetails
{
    public class MetricDetailsCalculationSheetReportItemModel : IFormatReportItems
    {
        public int LineNumber { get; set; }

        public string Description { get; set; }

        public string Formula { get; set; }

        public decimal? Total { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public Color? Highlight { get; set; }
    }
}
