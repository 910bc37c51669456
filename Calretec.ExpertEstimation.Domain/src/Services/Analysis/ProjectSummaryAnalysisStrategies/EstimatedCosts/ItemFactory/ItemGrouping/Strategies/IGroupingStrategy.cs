/*
 * Declares one grouping step: Execute receives both contexts and a parent Guid, and returns
 * nothing.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    public interface IGroupingStrategy
    {
        void Execute(AnalysisContext context, ItemGroupingContext groupingContext, Guid parent);
    }
}
