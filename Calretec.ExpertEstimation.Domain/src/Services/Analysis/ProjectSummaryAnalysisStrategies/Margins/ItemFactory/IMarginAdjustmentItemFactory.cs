namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    /// <summary>
    /// Builds the margin adjustment summary row.
    /// </summary>
    public interface IMarginAdjustmentItemFactory : IItemFactory
    {
    }
}
