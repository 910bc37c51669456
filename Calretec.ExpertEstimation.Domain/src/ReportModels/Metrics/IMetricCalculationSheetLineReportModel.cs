/*
 * Report shapes for metrics: a calculation sheet line with text, formula, total, referenced
 * defines and formatting, and a details model that adds those lines to the base metric report
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Domain.Models.Common;

namespace Calretec.ExpertEstimation.Domain.ReportModels.Metrics
{
    public interface IMetricCalculationSheetLineReportModel
    {
        Guid Id { get; set; }
        int LineNumber { get; set; }
        string Description { get; set; }
        string Formula { get; set; }
        decimal? Total { get; set; }
        Dictionary<string, IReferencedDefineDomainModel> ReferencedDefines { get; set; }
        bool IsBold { get; set; }
        bool IsItalics { get; set; }
        bool IsUnderlined { get; set; }
        Color? Highlight { get; set; }
    }

    /// <summary>
    /// Extends the base metric report fields with the calculation sheet lines.
    /// </summary>
    public interface IMetricDetailsReportModel : IMetricReportModelBase
    {
        IEnumerable<IMetricCalculationSheetLineReportModel> CalculationSheetLine { get; set; }
    }
}
