namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    /// <summary>
    /// Builds the corporate margin summary item.
    /// </summary>
    public interface ICorporateItemFactory : IItemFactory
    {
    }
}
