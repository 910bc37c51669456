/*
 * Finds where the checked resources are used across the project's subcontractor comparisons, both
 * on comparison items and on cost estimate lines of each subcontractor's items. Result texts
 * report the line number from the direct cost schedule, so that schedule is loaded first and its
 * items are looked up by id. For estimate lines the lookup goes from the subcontractor item to the
 * comparison item of the same comparison, and from there to the schedule item.
 */
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfResources.AreBeingReferenced
{
    public class EnsuretheyArentBeingUsedBySubcomparisons : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public EnsuretheyArentBeingUsedBySubcomparisons(ISubcontractorComparisonRepository subcontractorComparisonRepository, IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var costScheduleItemsById = _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById;
            var subcontractorComparisons = _subcontractorComparisonRepository.GetForRead(check.ProjectId);
            // Hash set of the checked ids for constant-cost membership tests.
            var resourceIdsToCheck = check.ResourcesToCheck.Select(r => r.Key).ToHashSet();

            foreach (ISubcontractorComparison subcontractorComparison in subcontractorComparisons.Comparisons)
            {
                foreach (ISubcontractorComparisonItem item in subcontractorComparison.Items)
                {
                    if (resourceIdsToCheck.Contains(item.ResourceId))
                    {
                        // This lookup expects every matching comparison item to point at an item
                        // present in the direct cost schedule.
                        var lineNumber = costScheduleItemsById[item.CostScheduleItemId].LineNumber;
                        check.CheckResults.Add($"Subcontractor Comparison: {subcontractorComparison.Name} Item Line : {lineNumber}");
                        check.ResourcesIdsBeingReferenced.Add(item.ResourceId);
                    }
                }

                // Built anew for each comparison, so subcontractor items resolve only against
                // items of the same comparison; ToDictionary throws if two items share an Id.
                var subcomparisonItemsById = subcontractorComparison.Items.ToDictionary(i => i.Id);

                foreach (ISubcontractor subcontractor in subcontractorComparison.Subcontractors)
                {
                    foreach (ISubcontractorItem item in subcontractor.Items)
                    {
                        foreach (ICostEstimateLine line in item.CostEstimate.Lines)
                        {
                            if (!line.ResourceId.IsNullOrEmpty())
                            {
                                if (resourceIdsToCheck.Contains(line.ResourceId.Value))
                                {
                                    ISubcontractorComparisonItem subcontractorComparisonItem = subcomparisonItemsById[item.SubcontractorComparisonItemId];
                                    var lineNumber = costScheduleItemsById[subcontractorComparisonItem.CostScheduleItemId].LineNumber;

                                    check.CheckResults.Add($"Subcontractor Comparison: {subcontractorComparison.Name} Subcontractor {subcontractor.Name} Item Line : {lineNumber} Cost Estimate Line : {line.LineNumber}");
                                    // One id is added per matching estimate line, so a resource on
                                    // several lines is added once for each line.
                                    check.ResourcesIdsBeingReferenced.Add(line.ResourceId.Value);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
