/*
 * Reports where a project's direct cost schedule uses any resource listed in an
 * AreBeingReferencedCheck. The schedule is loaded once and the cost estimates of all its items are
 * fetched in a single query. An item matches when its own resource id is checked, or when a line
 * of its cost estimate names a checked resource. Each matching item adds a "Direct Cost Schedule:
 * Line N" entry to CheckResults and adds its matched ids to ResourcesIdsBeingReferenced.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfResources.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByDirectCostScheduleItems : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        public EnsureTheyArentBeingUsedByDirectCostScheduleItems(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
        }
        
        public void Check(AreBeingReferencedCheck check)
        {
            var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);

            var resourceLookup = check.ResourcesToCheck;
                
            // The estimate ids are collected into a set, so items that share an estimate cause
            // only one lookup. The result may lack ids the service does not return, which is why
            // ContainsKey is tested before indexing.
            var estimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId, directCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet());

            // For example, take an item with resource A and an estimate whose lines name B and C,
            // where A and B are checked. That item qualifies once and yields one result entry.
            foreach(var item in directCostSchedule.ItemsById.Values.Where(i => (i.ResourceId.IsNotNullOrEmpty() && resourceLookup.ContainsKey(i.ResourceId!.Value)) || estimatesById.ContainsKey(i.CostEstimateId) && estimatesById[i.CostEstimateId].Lines.Any(l => l.ResourceId.IsNotNullOrEmpty() && resourceLookup.ContainsKey(l.ResourceId.Value))))
            {
                check.CheckResults.Add($"Direct Cost Schedule: Line {item.LineNumber}");

                // Only the item's own id is recorded here, and only if it is one of the checked
                // resources; in the example this adds A.
                if (item.ResourceId.IsNotNullOrEmpty())
                {
                    if (resourceLookup.ContainsKey(item.ResourceId!.Value))
                    {
                        check.ResourcesIdsBeingReferenced.Add(item.ResourceId!.Value);
                    }
                }

                // A line reaching here only through its own resource id may have no cost estimate
                // in estimatesById, in which case there are no estimate lines to add.
                if (!estimatesById.ContainsKey(item.CostEstimateId))
                {
                    continue;
                }

                // Keeps only the estimate lines that name checked resources; in the example only
                // the B line remains.
                var resourceIds = estimatesById[item.CostEstimateId].Lines.Where(l => 
                        l.ResourceId.IsNotNullOrEmpty() && resourceLookup.ContainsKey(l.ResourceId.Value)).ToArray();

                if (resourceIds.Any())
                {
                    // Distinct removes repeats within this estimate only. An id can still be added
                    // again for another item, or alongside the item's own id.
                    var uniqueResourceIds = resourceIds.Select(l => l.ResourceId!.Value).Distinct().ToArray();
                
                    check.ResourcesIdsBeingReferenced.AddRange(uniqueResourceIds);
                }
            }
        }
    }
}
