/*
 * Declares a factory whose Create returns a read-only collection of SummaryItemDto for a context
 * and a parent id.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies
{
    public interface ISectionItemsFactory
    {
        IReadOnlyCollection<SummaryItemDto> Create(AnalysisContext context, int parentId);
    }
}
