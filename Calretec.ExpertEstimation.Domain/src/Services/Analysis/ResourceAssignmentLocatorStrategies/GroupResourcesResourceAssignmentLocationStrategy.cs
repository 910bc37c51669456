/*
 * Reports resource assignments made inside group resources. For each group resource in the
 * project's resource schedule, it emits one result for every cost estimate line that names a
 * resource, using the group resource's Id as ItemId. The schedule is obtained from the repository
 * through GetForRead, with false as the second argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ResourceAssignmentLocatorStrategies {
    public class GroupResourcesResourceAssignmentLocationStrategy : ILocateResourceAssignment {

        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public GroupResourcesResourceAssignmentLocationStrategy(IResourceScheduleRepository resourceScheduleRepository) {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public ResourceAssignmentResultDto[] LocateResourceAssignments(Guid projectId) {
            // GetResourcesOfType keeps only IGroupResource entries, so other kinds of resources
            // contribute nothing here.
            var groupResourcesWithAssignments = _resourceScheduleRepository
                .GetForRead(projectId, false)
                .GetResourcesOfType<IGroupResource>();

            var result = new List<ResourceAssignmentResultDto>();
            foreach (var groupRes in groupResourcesWithAssignments) {
                var ce = groupRes.CostEstimate;
                // Lines are not deduplicated, so a group whose lines name resources A, A and B
                // yields three results, two of them identical.
                result.AddRange(ce.Lines.Where(cel => cel.ResourceId.HasValue).Select(cel => new ResourceAssignmentResultDto
                {
                    ResourceId = cel.ResourceId.Value,
                    ItemId = groupRes.Id,
                    Location = ResourceAssignmentLocation.GroupResource
                }));
            }

            return result.ToArray();
        }
    }

}
