namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    /// <summary>
    /// Groups the overhead cost schedule lines under a summary item.
    /// </summary>
    public interface IOverheadItemGroupingFactory : IItemGroupingFactory
    {
    }
}
