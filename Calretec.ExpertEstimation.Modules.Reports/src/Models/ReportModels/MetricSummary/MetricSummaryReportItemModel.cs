/*
 * One row of the metric-summary report. It has the same identity, range and result fields as the
 * detail item, but no calculation sheet, and adds bold, italic, underline and highlight flags. It
 * does not implement IFormatReportItems.
 */
using System;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricSummary
{
    public class MetricSummaryReportItemModel
    {
        public Guid MetricId { get; set; }

        public string MetricName { get; set; }

        public string MetricDescription { get; set; }

        public decimal? MinimumValue { get; set; }

        public decimal? MaximumValue { get; set; }

        public MetricResultType ResultType { get; set; }

        public decimal? ResultValue { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public System.Windows.Media.Color? Highlight { get; set; }
    }
}
