/*
 * Details of one metric: its id, name, description, minimum and maximum values, result type and
 * value, plus the calculation-sheet lines behind it. Unlike the summary item, it carries no
 * formatting flags.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricDetails
{
    public class MetricDetailsReportItemModel
    {
        public Guid MetricId { get; set; }

        public string MetricName { get; set; }

        public string MetricDescription { get; set; }

        public decimal? MinimumValue { get; set; }

        public decimal? MaximumValue { get; set; }

        public MetricResultType ResultType { get; set; }

        public decimal? ResultValue { get; set; }

        public IEnumerable<MetricDetailsCalculationSheetReportItemModel> CalculationSheets { get; set; }
    }
}
