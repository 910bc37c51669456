/*
 * Declares the base item factory: Create builds one SummaryItemDto for a context and a parent id.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    public interface IItemFactory
    {
        SummaryItemDto Create(AnalysisContext context, int parentId);
    }
}
