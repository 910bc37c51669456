namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    /// <summary>
    /// Builds the direct specific margin summary row.
    /// </summary>
    public interface IDirectSpecificMarginItemFactory : IItemFactory
    {
    }
}
