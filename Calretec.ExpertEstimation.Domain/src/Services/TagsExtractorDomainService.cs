/*
 * Counts how often each tag occurs across cost estimates or their lines. The estimate overloads
 * flatten estimates into lines, and the line overloads project each line to its Tags string. All
 * paths end in the string overload, which extracts the individual tags and counts them.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class TagsExtractorDomainService : DomainService, ITagsExtractorDomainService
    {
        public Dictionary<string, int> GetTags(IEnumerable<IUpdatableCostEstimate> costEstimates)
        {
            return GetTags(costEstimates.SelectMany(ce => ce.Lines));
        }

        public Dictionary<string, int> GetTags(IEnumerable<ICostEstimateDomainModel> costEstimates)
        {
            return GetTags(costEstimates.SelectMany(ce => ce.Lines));
        }


        public Dictionary<string, int> GetTags(IEnumerable<ICostEstimateLine> costEstimateLines)
        {
            return GetTags(costEstimateLines.Select(lines => lines.Tags));
        }

        public Dictionary<string, int> GetTags(IEnumerable<ICostEstimateLineDomainModel> costEstimateLines)
        {
            return GetTags(costEstimateLines.Select(lines => lines.Tags));
        }


        public Dictionary<string, int> GetTags(IEnumerable<string> tagLines)
        {
            var tags = tagLines.ExtractTags();
            // Grouping uses default string equality, so the count is case-sensitive. For example,
            // extracted tags a, b, a give {a: 2, b: 1}, and empty input gives an empty dictionary.
            return tags.GroupBy(tag => tag).ToDictionary(i => i.Key, i => i.Count());
        }
    }
}
