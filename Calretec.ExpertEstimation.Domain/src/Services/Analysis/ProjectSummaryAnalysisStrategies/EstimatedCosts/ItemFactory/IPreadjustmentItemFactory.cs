/*
 * Extends IItemFactory with GenerateChildren, which returns a sequence of SummaryItemDto for an
 * AnalysisContext and a parent id.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
    public interface IPreadjustmentItemFactory : IItemFactory
    {
        IEnumerable<SummaryItemDto> GenerateChildren(AnalysisContext context, int parentId);
    }
}
