namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    /// <summary>
    /// Looks up the direct cost schedule lines of a project with their results.
    /// </summary>
    public interface IDirectScheduleLookupFactory : IScheduleLookupFactory
    {
    }
}
