/*
 * Exposes a get-only GenerationOrderEnum Order property, through which an implementer reports its
 * phase.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    public interface IHaveAnOrder
    {
        GenerationOrderEnum Order { get; }
    }
}
