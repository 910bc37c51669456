namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
    /// <summary>
    /// Builds the estimated cost items of the summary: direct, overhead, pre-adjustment and risk and opportunity items.
    /// </summary>
    public interface IEstimatedCostItemsFactory : ISectionItemsFactory
    {
    }
}
