/*
 * Given a set of resource ids, finds every group resource whose cost estimate lines refer to them,
 * directly or through other groups, and returns the matching ids with their names. The public
 * method seeds the search with the requested ids that exist among the resources. A recursive
 * helper then walks outward over the group resources, one level per call. All levels share one
 * accumulating set, so each group is added only once and reference cycles end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    public class ResourceReferenceDetector : IResourceReferenceDetector
    {
        /// <summary>
        /// Gets the direct and indirect references. We assume that all <paramref name="resourceIds"/> are valid, so no need to check if they exist.
        /// </summary>
        /// <param name="resourceIds">The source ids.</param>
        /// <param name="resources">The resources.</param>
        /// <returns>A dictionary with key = id and value = name. All resources will be in the dictionary.</returns>
        public IDictionary<Guid, string> GetDirectAndIndirectReferences(ISet<Guid> resourceIds, IEnumerable<IResource> resources)
        {
            // When no ids are given, all resources are returned with no reference search.
            if (resourceIds.IsNullOrEmpty())
            {
                return resources.ToDictionaryWithCapacity(k => k.Id, v => v.Name);
            }
            
            var idsToCalculate = new HashSet<Guid>(resourceIds);
            // Only requested ids found in resources seed the search, and the final filter over
            // resources drops any requested id that has no matching resource.
            var foundDirectReferences = resources.Where(r => idsToCalculate.Contains(r.Id)).Select(r => r.Id).ToHashSet();
            var groupResources = resources.Where(r => r.ResourceType == ResourceType.Group).OfType<IGroupResource>();
            var refereeIds = GetReferees(groupResources, foundDirectReferences);
            idsToCalculate.AddRange(refereeIds);
            return resources.Where(r => idsToCalculate.Contains(r.Id)).ToDictionaryWithCapacity(k => k.Id, v => v.Name);
        }

        private IEnumerable<Guid> GetReferees(IEnumerable<IGroupResource> groupResources, ISet<Guid> resourceIds)
        {
            var directReferees = new HashSet<Guid>();
            GetReferees(groupResources, resourceIds, directReferees);
            return directReferees;
        }

        private void GetReferees(IEnumerable<IGroupResource> groupResources, ISet<Guid> resourceIds, HashSet<Guid> refereeIds)
        {
            // A group qualifies when it is not yet collected and at least one estimate line refers
            // to an id in the current frontier. Skipping groups that are already collected is what
            // ends the recursion on cycles.
            var groupResourcesWithRef = groupResources.Where(gr => !refereeIds.Contains(gr.Id) && gr.CostEstimate != null && !gr.CostEstimate!.Lines.IsNullOrEmpty() && gr.CostEstimate!.Lines.Any(l => l.ResourceId.IsNotNullOrEmpty() && resourceIds.Contains(l.ResourceId!.Value))).ToArray();
            if (groupResourcesWithRef.Any())
            {
                refereeIds.AddRange(groupResourcesWithRef.Select(r => r.Id).ToArray());
                // The next call searches for groups that refer to the groups just found. For
                // example, if A refers to R and B refers to A, the first call adds A, the second
                // adds B, and the third finds nothing and stops.
                GetReferees(groupResources, groupResourcesWithRef.Select(r => r.Id).ToHashSet(), refereeIds);
            }
        }
    }
}
