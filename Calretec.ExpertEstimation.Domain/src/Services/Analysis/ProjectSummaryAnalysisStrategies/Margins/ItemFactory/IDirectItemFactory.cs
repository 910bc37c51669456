namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    /// <summary>
    /// Builds the direct margin summary row.
    /// </summary>
    public interface IDirectItemFactory : IItemFactory
    {
    }
}
