/*
 * Metric sheet line: number, description and formula are read-only, and the formatting is
 * settable.
 */
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IMetricCalculationSheetLine : IEntity, IGetPersisted
    {
        int LineNumber { get; }
        string Description { get; }
        string Formula { get; }
        ItemFormattingDto Formatting { get; set; }
    }
}
