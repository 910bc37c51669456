namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    /// <summary>
    /// Looks up the overhead cost schedule lines of a project with their results.
    /// </summary>
    public interface IOverheadScheduleLookupFactory : IScheduleLookupFactory
    {
    }
}
