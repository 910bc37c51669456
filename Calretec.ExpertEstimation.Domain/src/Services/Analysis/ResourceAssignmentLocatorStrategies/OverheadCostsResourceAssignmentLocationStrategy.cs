/*
 * Collects every place where a project's overhead cost schedule refers to a resource. It loads the
 * schedule and the per-item cost estimates through the overhead query service. It returns
 * schedule-item results first, then estimate-line results, with no deduplication. Items and lines
 * whose ResourceId is null are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Enums.Resources;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ResourceAssignmentLocatorStrategies {
    public class OverheadCostsResourceAssignmentLocationStrategy : ILocateResourceAssignment {

        private readonly IOverheadCostScheduleQueryDomainService _overheadCostScheduleQueryDomainService;

        public OverheadCostsResourceAssignmentLocationStrategy(IOverheadCostScheduleQueryDomainService overheadCostScheduleQueryDomainService) {           
            _overheadCostScheduleQueryDomainService = overheadCostScheduleQueryDomainService;
        }

        public ResourceAssignmentResultDto[] LocateResourceAssignments(Guid projectId) {
            var ohcSchedule = _overheadCostScheduleQueryDomainService.GetOverheadCostSchedule(projectId);
            // The request carries only ProjectId, and RequestBase receives null as its second
            // argument.
            var itemCEs = _overheadCostScheduleQueryDomainService.GetItemCostEstimates(
                new RequestBase<GetOverheadCostScheduleCostEstimatesRequest>(
                    new GetOverheadCostScheduleCostEstimatesRequest
                    {
                        ProjectId = projectId
                    },
                    null)
                );
            
            // Each overhead item with a resource yields one OverheadCostSchedule result whose
            // ItemId is the item's own Id.
            var result = ohcSchedule
                .Items
                .Where(ohci => ohci.ResourceId.HasValue)
                .Select(ohcItem => new ResourceAssignmentResultDto
            {
                ResourceId = ohcItem.ResourceId.Value,
                ItemId = ohcItem.Id,
                Location = ResourceAssignmentLocation.OverheadCostSchedule
            })
                .ToList();

            // Each dictionary key is the Id of the item the estimate belongs to, and it is used as
            // ItemId for all of that estimate's resource lines. An estimate whose lines name
            // resources X and Y adds two OverheadCostEstimate results with the same ItemId.
            foreach(var kvp in itemCEs.ScheduleCostEstimates.CostEstimateByItemId) {
                result.AddRange(kvp.Value.Lines.Where(i => i.ResourceId.HasValue).Select(cel => new ResourceAssignmentResultDto { 
                            ResourceId = cel.ResourceId.Value,
                            ItemId = kvp.Key,
                            Location = ResourceAssignmentLocation.OverheadCostEstimate
                }).ToList());
            }

            return result.ToArray();
        }

    }

}
