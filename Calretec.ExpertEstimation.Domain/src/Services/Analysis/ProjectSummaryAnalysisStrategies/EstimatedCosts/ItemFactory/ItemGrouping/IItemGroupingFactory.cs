/*
 * Declares a void Populate step over an AnalysisContext, a summary item id and a schedule type
 * string.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    public interface IItemGroupingFactory
    {
        void Populate(AnalysisContext context, int summaryItemId, string scheduleType);
    }
}
