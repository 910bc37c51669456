/*
 * Rewrites resource ids in pasted clipboard models in place, using a lookup from each pasted
 * resource id to the project resource id kept for it. Each public method builds the lookup and
 * returns unchanged when the lookup is empty or the models are null. Otherwise it passes every
 * cost estimate it reaches to MapLines, which rewrites each line's resource id through Map. Ids
 * that are null or absent from the lookup stay as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common
{
    /// <summary>
    /// After conflict resolution kept a project resource in place of a pasted one, points the
    /// pasted items, matrices and resources that referred to the pasted resource at the project
    /// resource instead.
    /// </summary>
    public static class ClipboardItemResourceIdReplacer
    {
        /// <summary>
        /// Schedule items: their own resource and the resources of their cost estimate lines.
        /// </summary>
        public static void MapPastedResourceIdToProjectResourceId<T>(IEnumerable<ClipboardResourceToProjectResourceMap> usedProjectResources,
            IEnumerable<T> items) where T : CostScheduleItemClipboardModel
        {
            var projectResourceIdByPastedId = ToLookup(usedProjectResources);
            if (projectResourceIdByPastedId.Count == 0 || items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // The item's own resource id goes through the same lookup as its lines.
                item.ResourceId = Map(projectResourceIdByPastedId, item.ResourceId);
                MapLines(projectResourceIdByPastedId, item.CostEstimate);
            }
        }

        /// <summary>
        /// Matrices: the resources their cost estimate templates refer to and use in their lines.
        /// </summary>
        public static void MapPastedResourceIdToProjectResourceId(IEnumerable<ClipboardResourceToProjectResourceMap> usedProjectResources,
            IEnumerable<MatrixClipboardModel> matrices)
        {
            var projectResourceIdByPastedId = ToLookup(usedProjectResources);
            if (projectResourceIdByPastedId.Count == 0 || matrices == null)
            {
                return;
            }

            // Matrices with no templates are skipped.
            foreach (var template in matrices.Where(m => m.CostEstimateTemplates != null).SelectMany(m => m.CostEstimateTemplates))
            {
                // A null id list becomes empty. Distinct merges ids that point at one project
                // resource after mapping: with pasted P mapped to project A, [P, A] becomes [A].
                // Map returns null only for a null input, so GetValueOrDefault here just unwraps
                // the id.
                template.ReferencedResourceIds = (template.ReferencedResourceIds ?? Array.Empty<Guid>())
                    .Select(id => Map(projectResourceIdByPastedId, id).GetValueOrDefault())
                    .Distinct()
                    .ToArray();
                MapLines(projectResourceIdByPastedId, template.CostEstimate);
            }
        }

        /// <summary>
        /// The lines of the pasted (group) resources' cost estimates.
        /// </summary>
        public static void UpdateClipboardModelReferencedResourceIds(ResourceScheduleDetailsClipboardModel resourceScheduleDetails,
            ResourceConflictResults conflictResults)
        {
            // A null conflict result or a null resource list leaves the models unchanged.
            var projectResourceIdByPastedId = ToLookup(conflictResults?.UsedProjectResources);
            if (projectResourceIdByPastedId.Count == 0 || resourceScheduleDetails?.Resources == null)
            {
                return;
            }

            foreach (var resource in resourceScheduleDetails.Resources)
            {
                MapLines(projectResourceIdByPastedId, resource.CostEstimate);
            }
        }

        public static void UpdateClipboardModelReferencedResourceIds(ResourceScheduleClipboardModel resourceSchedule,
            ResourceConflictResults conflictResults)
        {
            // A null schedule passes null details on, which the overload above treats as nothing
            // to do.
            UpdateClipboardModelReferencedResourceIds(resourceSchedule?.ResourceScheduleDetails, conflictResults);
        }

        private static Dictionary<Guid, Guid> ToLookup(IEnumerable<ClipboardResourceToProjectResourceMap> usedProjectResources)
        {
            var lookup = new Dictionary<Guid, Guid>();
            foreach (var map in usedProjectResources ?? Enumerable.Empty<ClipboardResourceToProjectResourceMap>())
            {
                // When two maps share a pasted id, the later one wins.
                lookup[map.ClipboardResourceId] = map.ProjectResourceId;
            }

            return lookup;
        }

        private static void MapLines(IReadOnlyDictionary<Guid, Guid> projectResourceIdByPastedId, CostEstimateDetailsClipboardModel costEstimate)
        {
            // A missing cost estimate or line list is skipped.
            if (costEstimate?.Lines == null)
            {
                return;
            }

            foreach (var line in costEstimate.Lines)
            {
                line.ResourceId = Map(projectResourceIdByPastedId, line.ResourceId);
            }
        }

        private static Guid? Map(IReadOnlyDictionary<Guid, Guid> projectResourceIdByPastedId, Guid? resourceId)
        {
            // Returns the project id when the pasted id is in the lookup; otherwise it returns the
            // input, null included.
            return resourceId.HasValue && projectResourceIdByPastedId.TryGetValue(resourceId.Value, out var projectResourceId)
                ? projectResourceId
                : resourceId;
        }
    }
}
