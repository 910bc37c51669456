/*
 * Finds which of the checked resources the project's overhead cost schedule uses, either directly
 * on a schedule item or on a line of that item's cost estimate. The schedule is read first. Its
 * estimate ids are gathered so that all of its estimates are fetched in one query. Each matching
 * item then adds one result text and its matching resource ids to the check, which is the method's
 * only output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;


namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfResources.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByOverheadCostScheduleItems : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public EnsureTheyArentBeingUsedByOverheadCostScheduleItems(IOverheadCostScheduleRepository overheadCostScheduleRepository, IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);
            // A hash set keeps the many membership tests below at constant cost; only the keys of
            // ResourcesToCheck matter here.
            var resourceIdsToCheck = check.ResourcesToCheck.Keys.ToHashSet();
            // Holds the estimate ids of every item with duplicates collapsed, so each estimate is
            // asked for once.
            var scheduleCostEstimatesIds = costSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
            var estimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId, scheduleCostEstimatesIds);

            // An item matches if its own resource is checked, or if its estimate was returned and
            // has a line with a checked resource; ToArray runs this filter once before the loop
            // body starts.
            foreach (IOverheadCostScheduleItem item in costSchedule.ItemsById.Values.Where(i =>
                (i.ResourceId.IsNotNullOrEmpty() && resourceIdsToCheck.Contains(i.ResourceId.Value)) ||
                (estimatesById.ContainsKey(i.CostEstimateId) && estimatesById[i.CostEstimateId].Lines.Any(l => l.ResourceId.IsNotNullOrEmpty() && resourceIdsToCheck.Contains(l.ResourceId.Value)))
                ).ToArray())
            {
                // Each matching item gives exactly one result text, even when it matches both by
                // its own resource and through its estimate.
                check.CheckResults.Add($"Overhead Cost Schedule: Line {item.LineNumber}");
                // The item's own resource is recorded only when it is set and checked, since an
                // item matched through its estimate alone may carry another resource or none.
                if (item.ResourceId.IsNotNullOrEmpty())
                {
                    if (resourceIdsToCheck.Contains(item.ResourceId.Value))
                    {
                        check.ResourcesIdsBeingReferenced.Add(item.ResourceId.Value);
                    }
                }

                // An item that matched only by its own resource may have no estimate in the
                // query result; such an item has no estimate lines to add.
                if (!estimatesById.ContainsKey(item.CostEstimateId))
                {
                    continue;
                }

                var estimateLines = estimatesById[item.CostEstimateId]
                    .Lines.Where(l => l.ResourceId.IsNotNullOrEmpty() && resourceIdsToCheck.Contains(l.ResourceId.Value)).ToArray();

                if (estimateLines.Any())
                {
                    var beingUsed = estimateLines
                        .Select(l => l.ResourceId.Value)
                        .Distinct()
                        .ToArray();
                    check.ResourcesIdsBeingReferenced.AddRange(beingUsed);
                }
            }
        }
    }
}
