/*
 * Finds where defines belonging to the chosen take-off sets are referenced in the cost estimates
 * of group resources in the project's resource schedule calculation results, and records each use
 * on the check. It collects the define names of the selected take-off sets and then walks every
 * calculation result in the project. Only results that are IGroupResourceCalculationResult are
 * searched; any other kind is passed over. Within a group's cost estimate it keeps lines with at
 * least one matching reference, where scope is TakeOffDefine and the name is in the collected
 * list. Each matching reference adds a description and its define name to the check.
 */
namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingReferenced
{
    using System.Collections.Generic;
    using System.Linq;
    using Checks.TakeOffSets;
    using Entities.ResourceScheduleCalculationResultsAggregate;
    using Enums;
    using ExpertEstimation.Interfaces;
    using FactHandlers;
    using Interfaces;
    using Repositories;

    public class EnsureTheyArentBeingUsedByResourceScheduleGroupCostEstimateTemplate :
        CheckHandlerBase,
        ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public EnsureTheyArentBeingUsedByResourceScheduleGroupCostEstimateTemplate(
            ITakeOffSetRepository takeOffSetRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            // Deferred filter to the take-off sets whose Id is in check.TakeOffSetIds; read once
            // by the name-collecting loop.
            var takeOffSets = _takeOffSetRepository
                .GetForRead(check.ProjectId)
                .Items
                .Where(t => check.TakeOffSetIds.Contains(t.Id));

            // Names from every selected set are merged, so a reference matches by name and scope
            // only, whatever set it came from.
            var defineNamesToCheck = new List<string>();
            foreach (var takeOffSet in takeOffSets)
            {
                defineNamesToCheck
                    .AddRange(takeOffSet.TakeOffDefineList.Items.Select(d => d.Name));
            }

            // Every result in the project is loaded, keyed by Id, and only the values are walked.
            var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository
                .GetForRead(check.ProjectId)
                .ItemsById.Values;

            foreach (var resourceScheduleCalculationResult in resourceScheduleCalculationResults)
            {
                // The type pattern both filters and casts: only group resource results have the
                // cost estimate searched here.
                if (resourceScheduleCalculationResult is IGroupResourceCalculationResult
                    groupResourceCalculationResult)
                {
                    // Keeps only lines with at least one matching reference, so the inner loop
                    // never runs for a line that would add nothing.
                    var lineResults =
                        groupResourceCalculationResult.CostEstimateCalculationResult.LineResults.Where(result =>
                            result.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine &&
                                                                     defineNamesToCheck.Contains(d.Name)));

                    foreach (var lineResult in lineResults)
                    {
                        // Re-applies the same scope and name test to pick out each matching
                        // reference on the kept line.
                        var definesToCheck = lineResult.ReferencedDefines.Where(x =>
                                x.Value.Scope == DefinedValueType.TakeOffDefine)
                            .Where(define => defineNamesToCheck.Contains(define.Value.Name));
                        foreach (var define in definesToCheck)
                        {
                            check.ReferenceDescriptions.Add(
                                $"{define.Value.Name} - Referenced in Group Resource: {groupResourceCalculationResult.Name} Cost Estimate Line: {lineResult.LineNumber}");
                            // Added once for each matching reference, so the same name can be
                            // added more than once.
                            check.DefineNamesBeingReferenced.Add(define.Value.Name);
                        }
                    }
                }
            }
        }
    }
}
