/*
 * Extends IItemFactory: alongside the single-item Create, it adds GenerateProvisionalSumChildren,
 * which returns many SummaryItemDto entries under one parent id.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Other.ItemFactory
{
    public interface IProvisionalSumItemFactory : IItemFactory
    {
        IEnumerable<SummaryItemDto> GenerateProvisionalSumChildren(AnalysisContext context, int parentId);
    }
}
