/*
 * Records on the check each group resource cost estimate line that uses a define from the take-off
 * sets being checked. Check gathers the define names of the take-off sets whose ids the check
 * lists, then loads the project's resource schedule results. It inspects only the results that are
 * group resources. Each matching reference adds a description naming the define, the group
 * resource and the line, and also adds the define name itself.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingreferenced
{
    public class EnsureTheyArentBeingUsedByResourceScheduleGroupCostEstimateTemplate : CheckHandlerBase, ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public EnsureTheyArentBeingUsedByResourceScheduleGroupCostEstimateTemplate(ITakeOffSetRepository takeOffSetRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            var takeOffSets = _takeOffSetRepository.GetForRead(check.ProjectId);
            var relevantTakeOffSets = takeOffSets.Items.Where(t => check.TakeOffSetIds.Contains(t.Id));
            // Because this is a list, names shared by several sets repeat, and Contains scans it
            // linearly for every reference tested below.
            var defineNamesToCheck = new List<string>();
            foreach (var takeOffSet in relevantTakeOffSets)
            {
                defineNamesToCheck.AddRange(takeOffSet.TakeOffDefineList.Items.Select(d => d.Name));
            }

            var results = _resourceScheduleCalculationResultsRepository.GetForRead(check.ProjectId);
            foreach (var result in results.ResourceResults)
            {
                // Results that are not IGroupResourceCalculationResult give null here and are
                // skipped, because the cost estimate lines and Name are read through that
                // interface.
                var ghr = result as IGroupResourceCalculationResult;
                if (ghr != null)
                {
                    // Only lines with at least one matching TakeOffDefine-scope reference are visited;
                    // the inner loop then adds one entry per matching define on that line.
                    foreach (var lineResult in ghr.CostEstimateCalculationResult.LineResults.Where(l => l.ReferencedDefines.Values.Any(d => (d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name)))))
                    {
                        // This uses the same scope and name test as the line filter above, so each
                        // line visited yields at least one entry.
                        foreach (var referencedDefine in lineResult.ReferencedDefines.Where(x=> x.Value.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(x.Value.Name)))
                        {
                            check.ReferenceDescriptions.Add($"{referencedDefine.Value.Name} - Referenced in Group Resource: {ghr.Name} Cost Estimate Line: {lineResult.LineNumber}");
                            check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                        }
                    }
                }
            }
        }
    }
}
