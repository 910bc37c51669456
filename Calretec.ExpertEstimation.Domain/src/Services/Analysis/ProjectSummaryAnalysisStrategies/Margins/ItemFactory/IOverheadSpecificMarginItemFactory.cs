namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    /// <summary>
    /// Builds the overhead specific margin summary row.
    /// </summary>
    public interface IOverheadSpecificMarginItemFactory : IItemFactory
    {
    }
}
