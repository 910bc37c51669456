using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis
{
    public static class SummaryItemDtoExtensions
    {
        /// <summary>
        /// Names the row by its place in the summary tree: the names from the top row down to this
        /// one, joined by backslashes, e.g. "Direct Costs\Labour". The project root row carries
        /// the project name and is left out, so the same row of two projects gets the same
        /// identifier. The walk up stops at a parent missing from the map or already visited.
        /// </summary>
        public static string GenerateIdentifier(this SummaryItemDto summaryItem, IDictionary<int, SummaryItemDto> resultsById)
        {
            var names = new List<string>();
            var visitedIds = new HashSet<int>();
            var current = summaryItem;
            while (current != null && visitedIds.Add(current.Id))
            {
                if (!(current is ProjectRootSummaryItemDto))
                {
                    names.Insert(0, current.Name);
                }

                current = current.ParentId != current.Id && resultsById.TryGetValue(current.ParentId, out var parent) ? parent : null;
            }

            return string.Join(@"\", names);
        }
    }
}
