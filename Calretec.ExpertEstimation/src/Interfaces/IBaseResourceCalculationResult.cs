/*
 * Calculation result for a base resource, adding a settable nullable result and a nullable
 * per-unit margin.
 */
namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IBaseResourceCalculationResult : IResourceCalculationResult, IResourceCalculationResultSummary, IResourceForAccumulatingUsage, IGetPersisted
    {
        decimal? MarginPerUnitIfUsingSellRate { get; set; }

        decimal? ResourceCalculationResult { get; set; }
    }
}
