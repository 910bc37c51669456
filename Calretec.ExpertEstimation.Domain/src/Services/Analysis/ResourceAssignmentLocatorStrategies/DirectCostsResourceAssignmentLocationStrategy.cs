/*
 * Collects every place where a project's direct cost schedule refers to a resource. It loads the
 * schedule and the per-item cost estimates through the query service. It then emits one result per
 * schedule item that has a resource, followed by one per estimate line that has a resource.
 * Nothing is deduplicated, so a resource used in both places appears once for each use.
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
    public class DirectCostsResourceAssignmentLocationStrategy : ILocateResourceAssignment {

        private readonly IDirectCostScheduleQueryDomainService _directCostScheduleQueryDomainService;

        public DirectCostsResourceAssignmentLocationStrategy(IDirectCostScheduleQueryDomainService directCostScheduleQueryDomainService) {            
            _directCostScheduleQueryDomainService = directCostScheduleQueryDomainService;
        }

        public ResourceAssignmentResultDto[] LocateResourceAssignments(Guid projectId) {
            var directCostSchedule = _directCostScheduleQueryDomainService.GetDirectCostSchedule(projectId);
            // Only ProjectId is set on the request, and RequestBase gets null as its second
            // argument.
            var dcsCostEstimates = _directCostScheduleQueryDomainService.GetItemCostEstimates(
                new RequestBase<GetDirectCostScheduleCostEstimatesRequest>(
                    new GetDirectCostScheduleCostEstimatesRequest
                    {
                        ProjectId = projectId
                    },
                    null)
                );

            // Items with a null ResourceId are skipped, and the item's own Id becomes ItemId. So
            // an item with resource R yields (R, item Id, DirectCostSchedule).
            var result = directCostSchedule
                .Items
                .Where(dci => dci.ResourceId.HasValue)
                .Select(dcItem => new ResourceAssignmentResultDto
                {
                    ResourceId = dcItem.ResourceId.Value,
                    ItemId = dcItem.Id,
                    Location = ResourceAssignmentLocation.DirectCostSchedule
                })
                .ToList();

            // Each key is the Id of the item the estimate belongs to, and it is reused as ItemId
            // for each of that estimate's resource lines. An estimate with three lines, two naming
            // resources, adds two DirectCostEstimate results.
            foreach (var kvp in dcsCostEstimates.ScheduelItemCostEstimates.CostEstimateByItemId) {
                result.AddRange(kvp.Value.Lines.Where(i => i.ResourceId.HasValue).Select(cel => new ResourceAssignmentResultDto
                {
                    ResourceId = cel.ResourceId.Value,
                    ItemId = kvp.Key,
                    Location = ResourceAssignmentLocation.DirectCostEstimate
                }).ToList());
            }

            return result.ToArray();
        }
    }

}
