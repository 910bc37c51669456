namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Margins.ItemFactory
{
    /// <summary>
    /// Builds the margin items of a project whose resources have no sell rates.
    /// </summary>
    public interface IWithoutSellRatesStrategy : ISectionItemsFactory
    {
    }
}
