namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    /// <summary>
    /// One section of the project summary analysis; the sections generate their items in Order and roll values up in reverse order.
    /// </summary>
    public interface IGenerateProjectSummaryAnalysisValue : IGenerateSummaryAnalysisValue, IHaveAnOrder
    {
    }
}
