/*
 * One line of a metric calculation sheet: number, description, formula and formatting are
 * read-only, while Total can be set to store a calculated value.
 */
using System.Windows.Media;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public interface IMetricCalculationSheetLineDomainModel : IIdentifiable
    {
        int LineNumber { get; }
        string Description { get; }
        string Formula { get; }
        bool IsItalics { get; }
        bool IsBold { get; }
        bool IsUnderlined { get; }
        Color? Highlight { get; }
        decimal? Total { get; set; }
    }
}
