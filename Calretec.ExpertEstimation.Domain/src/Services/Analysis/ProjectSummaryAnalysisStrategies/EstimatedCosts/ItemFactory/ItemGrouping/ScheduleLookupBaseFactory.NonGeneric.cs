/*
 * Builds a lookup from item id to ItemInformation for one project's cost schedule. Derived classes
 * supply the calculation results and the schedule items. Create pairs each contributing,
 * non-excluded item with its result, keeping only pairs whose result is neither a summation nor
 * effectively excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    public abstract class ScheduleLookupBaseFactory : IScheduleLookupFactory
    {
        protected abstract IEnumerable<ICostScheduleItemCalculationResult> GetResults(Guid projectId);
        protected abstract IEnumerable<ICostScheduleItem> GetItems(Guid projectId);

        public Dictionary<Guid, ItemInformation> Create(Guid projectId)
        {
            var result = new Dictionary<Guid, ItemInformation>();

            // ToDictionary throws if two results share an Id, so results must have unique ids.
            var itemResultsLookup = GetResults(projectId).ToDictionary(i => i.Id);

            GetItems(projectId)
                .Where(i => !i.ExcludedFromProject && i.IsContributingItem)
                .ForEach(i =>
                         {
                             ICostScheduleItemCalculationResult itemResult;
                             // An item with no result is skipped; the return leaves only this
                             // lambda call, not Create.
                             if (!itemResultsLookup.TryGetValue(i.Id, out itemResult)) return;
                             if (itemResult.IsSummation || itemResult.IsEffectivelyExcluded) return;

                             result[i.Id] = new ItemInformation(i, itemResult);
                         });

            return result;
        }
    }
}
