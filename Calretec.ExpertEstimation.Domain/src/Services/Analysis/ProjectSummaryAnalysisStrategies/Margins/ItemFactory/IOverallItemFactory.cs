namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    /// <summary>
    /// Builds the overall margin summary item.
    /// </summary>
    public interface IOverallItemFactory : IItemFactory
    {
    }
}
