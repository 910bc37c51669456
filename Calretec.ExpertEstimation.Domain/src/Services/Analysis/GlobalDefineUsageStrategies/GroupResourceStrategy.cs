using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    /// <summary>
    /// Responsible for the analysis of usage of a Global Define within Group Resources.
    /// </summary>
    public class GroupResourceStrategy : CostEstimateStrategyBase
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="resourceScheduleRepository">Repository for the Resource Schedule.</param>
        /// <param name="resourceScheduleCalculationResultsRepository">Repository for the Resource Schedule calculation results.</param>
        public GroupResourceStrategy(IResourceScheduleRepository resourceScheduleRepository, IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        /// <summary>
        /// The execution order for this implementation.
        /// </summary>
        public override int Order => 2;

        /// <summary>
        /// Find the usage of the target Global Define in any Cost Estimates references by Group Resources.
        /// </summary>
        /// <param name="projectId">The id of the Project.</param>
        /// <param name="globalDefineName">The name of the Global Define we are finding usages for.</param>
        /// <param name="regex">The regex expression we wish to use to capture the usage.</param>
        /// <returns>Details of the usage of the target Global Define in any Cost Estimates references by Group Resources.</returns>
        public override IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex)
        {
            var sectionId = Guid.NewGuid();

            // Keyed by name so it can be joined to the calculation results, which are also looked
            // up by name; two resources with the same name would break the key.
            var resourcesLookupByName = _resourceScheduleRepository.GetForRead(projectId).ItemsById.Values.ToDictionaryWithCapacity(i => i.Name);
            var groupResourceLookup = new Dictionary<string, GroupResourceCalculationResult>();
            // Only group resources are kept; a later result with the same name replaces an earlier
            // one.
            _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ForEach(resourceResult =>
            {
                if (resourceResult.ResourceType == ResourceType.Group)
                    groupResourceLookup[resourceResult.Name] = (GroupResourceCalculationResult)resourceResult;
            });

            var results = GetUseInGroupResourceCostEstimate(regex, resourcesLookupByName, groupResourceLookup, globalDefineName, sectionId);
            // A fresh section id makes "Group Resources" the root node, with each group resource
            // node placed under it.
            return GenerateSectionResult(sectionId, results, "Group Resources");
        }

        private List<GlobalDefineUseDto> GetUseInGroupResourceCostEstimate(Regex regex, Dictionary<string, IUpdatableResource> resourceLookup, Dictionary<string, GroupResourceCalculationResult> groupResourceLookup, string globalDefineName, Guid groupResourceCollectionNodeId)
        {
            var results = new List<GlobalDefineUseDto>();

            groupResourceLookup.ForEach(kvp =>
            {
                var groupResourceCalculationResults = kvp.Value;
                // The indexer throws if a calculation result names a resource that is missing from
                // the schedule, and the cast assumes that resource is a group resource.
                var groupResource = (IGroupResource)resourceLookup[kvp.Key];

                // The resource id fills the slot that holds the line number for schedule items, so
                // opening the activator goes to the resource.
                var activator = new ActivatorInfoDto(ProjectMessageSource.Resources, groupResource.Id, default, groupResource.Id.ToString(), default);

                var usages = GenerateCostEstimateResult(groupResource.Id,
                    groupResource.CostEstimate.Lines.ToDictionaryWithCapacity(i => i.LineNumber,
                        i => i.Formula),
                    groupResourceCalculationResults.CostEstimateCalculationResult.LineResults,
                    globalDefineName, regex, activator);

                // A group resource with no matches adds no node at all, so empty resources don't
                // clutter the tree.
                if (usages.Any())
                {
                    // The parent node's count is the total of its line usages, so a resource used
                    // once on each of three lines shows 3.
                    var usageCount = usages.UsageCount();
                    // The resource id is the node id here, unlike schedule items, whose node id is
                    // fresh and whose parent key is the item result id.
                    var globalDefineUseDto = new GlobalDefineUseDto(groupResource.Id, groupResourceCollectionNodeId, groupResource.Name, usageCount, false);
                    results.Add(globalDefineUseDto);

                    // The line usages follow their parent node in the flat list; they take the
                    // resource id, this node's own id, as their parent.
                    results.AddRange(usages);
                }
            });

            return results;
        }
    }
}
