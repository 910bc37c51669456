namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
    /// <summary>
    /// Builds the summary item of the overhead costs, with its grouped children.
    /// </summary>
    public interface IOverheadItemFactory : IItemFactory
    {
    }
}
