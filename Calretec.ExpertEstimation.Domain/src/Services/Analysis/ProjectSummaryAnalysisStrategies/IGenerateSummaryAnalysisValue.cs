/*
 * Declares a two-method contract, GenerateItem and RollUpChildValues, both acting on the same
 * AnalysisContext they are given.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    public interface IGenerateSummaryAnalysisValue
    {
        void GenerateItem(AnalysisContext context);
        void RollUpChildValues(AnalysisContext context);
    }
}
