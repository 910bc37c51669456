/*
 * Reports which group resources in a project's resource schedule build their cost estimate from
 * any resource listed in an AreBeingReferencedCheck. Each group resource whose estimate has a line
 * naming a checked id adds one "Resource: name" entry to CheckResults. It also adds its distinct
 * matched ids to ResourcesIdsBeingReferenced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Resources;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfResources.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByOtherResources : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public EnsureTheyArentBeingUsedByOtherResources(
            IResourceScheduleRepository resourceScheduleRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }
        
        public void Check(AreBeingReferencedCheck check)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);

            // A hash set keeps the per-line Contains test constant-time on average.
            var resourceIdsToCheck = check.ResourcesToCheck.Keys
                .ToHashSet();
            
            // Group resources with no cost estimate, or with no estimate lines, are dropped before
            // their lines are searched. That is why CostEstimate can be dereferenced with !
            // further down.
            foreach (var gr in resourceSchedule.GetResourcesOfType<IGroupResource>().Where(gr => gr.CostEstimate is not null && !gr.CostEstimate.Lines.IsNullOrEmpty() && gr.CostEstimate.Lines.Any(l => 
                         l.ResourceId.HasValue &&
                         resourceIdsToCheck.Contains(l.ResourceId!.Value))).ToArray())
            {
                check.CheckResults.Add($"Resource: {gr.Name}");

                // Distinct collapses repeated lines for one resource, so each matched id is added
                // once per group resource. The same id can still be added again from another group
                // resource.
                var resourceIds = gr.CostEstimate!.Lines.Where(l => 
                        l.ResourceId.HasValue &&
                        resourceIdsToCheck.Contains(l.ResourceId!.Value))
                    .Select(l => l.ResourceId!.Value)
                    .Distinct()
                    .ToArray();

                check.ResourcesIdsBeingReferenced.AddRange(resourceIds);
            }
        }
    }
}
