namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
    /// <summary>
    /// Builds the summary item of the direct costs, with its grouped children.
    /// </summary>
    public interface IDirectCostItemFactory : IItemFactory
    {
    }
}
