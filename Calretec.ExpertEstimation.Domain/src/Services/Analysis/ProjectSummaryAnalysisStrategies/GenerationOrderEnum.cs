/*
 * Lists four generation phases, which take the values 0 through 3 in declaration order.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    public enum GenerationOrderEnum
    {
        ProjectSummary,
        EstimatedCostsSummary,
        Margins,
        Other
    }
}
