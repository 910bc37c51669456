/*
 * Builds a lookup, keyed by cost schedule item id, that pairs each usable item of a project with
 * its calculation result. A subclass supplies the items and a dictionary of results for the
 * project. Create loads the results first, then walks the items and keeps an item only if it is
 * included, contributing, and has a result that is neither a summation nor effectively excluded.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    public abstract class ScheduleLookupBaseFactory<TCostScheduleItemType, TCostScheduleItemCalculationResultType> : IScheduleLookupFactory
        where TCostScheduleItemType : ICostScheduleItem
        where TCostScheduleItemCalculationResultType : ICostScheduleItemCalculationResult
    {
        public Dictionary<Guid, ItemInformation> Create(Guid projectId)
        {
            Dictionary<Guid, ItemInformation> result = new Dictionary<Guid, ItemInformation>();
            IDictionary<Guid, TCostScheduleItemCalculationResultType> itemResultsLookup = GetResults(projectId);
            GetItems(projectId)
                .Where(i => !i.ExcludedFromProject && i.IsContributingItem)
                .ForEach(i =>
                {
                    // Items with no calculation result are left out rather than paired with a
                    // missing result.
                    if (!itemResultsLookup.TryGetValue(i.Id, out var itemCalculationResults))
                    {
                        return;
                    }

                    // Cannnot group summations so they must not be present in the lookup
                    // Excluding items will yield no results so they must not be present in the lookup
                    if (itemCalculationResults.IsSummation || itemCalculationResults.IsEffectivelyExcluded)
                    {
                        return;
                    }

                    // Assigning through the indexer means a repeated item id keeps the last item
                    // seen instead of throwing.
                    result[i.Id] = new ItemInformation(i, itemCalculationResults);
                });

            return result;
        }

        protected abstract IDictionary<Guid, TCostScheduleItemCalculationResultType> GetResults(Guid projectId);
        protected abstract IEnumerable<TCostScheduleItemType> GetItems(Guid projectId);
    }
}
