namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    /// <summary>
    /// Groups the direct cost schedule lines under a summary item.
    /// </summary>
    public interface IDirectItemGroupingFactory : IItemGroupingFactory
    {
    }
}
