/*
 * Gives every usage strategy one way to close a section. A child list is completed by appending
 * one non-leaf node whose total is the sum of the leaf nodes already in it. An empty list yields
 * no section at all.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    public abstract class StrategyBase : IGlobalDefineUsageStrategy
    {
        public abstract int Order { get; }

        public abstract IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex);

        protected IEnumerable<GlobalDefineUseDto> GenerateSectionResult(
            Guid sectionId,
            List<GlobalDefineUseDto> result,
            string sectionName,
            Guid? parentSectionId = null)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }
            Guard.AgainstNullOrEmpty(sectionName, nameof(sectionName));

            // An empty list returns an empty array, not a list holding only the header, so
            // sections with no usage disappear from the output.
            if (result.None())
            {
                return Array.Empty<GlobalDefineUseDto>();
            }

            int sectionUsage = result.UsageCount();
            // The list passed in is changed in place and returned, with the section node placed
            // after its children; without a parent it is attached to Guid.Empty.
            result.Add(new GlobalDefineUseDto(
                sectionId,
                parentSectionId ?? Guid.Empty,
                sectionName,
                sectionUsage,
                false));
            return result;
        }
    }

    static class ExtensionMethods
    {
        public static int UsageCount(this IEnumerable<GlobalDefineUseDto> item)
        {
            // Only leaves are summed, so nested section nodes are not counted twice: leaves of 2
            // and 3 under a section node of 5 give 5, not 10.
            return item.Where(i => i.NodeInfo.IsLeafNode).Sum(i => i.NodeInfo.TotalUse);
        }
    }
}
