/*
 * Finds where requested global defines are used on group resource cost estimate lines in the
 * project's resource schedule calculation results. For each group result it keeps the lines that
 * reference at least one global define named in the check. For every matching reference on such a
 * line, it then appends a line description and the define's name. ReferenceDescriptions and
 * DefineNamesBeingReferenced are added to in step, so each description is paired with the name
 * added alongside it.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByResourceScheduleGroupCostEstimateTemplates : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        public EnsureTheyArentBeingUsedByResourceScheduleGroupCostEstimateTemplates(
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository)
        {
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var calculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(check.ProjectId, false);

            var defineNamesToCheck = check.DefineNames;

            foreach (var resourceCalculationResult in calculationResults.ItemsById.Values)
            {
                // Only group resource results are examined; other calculation result types are
                // skipped.
                if (resourceCalculationResult is IGroupResourceCalculationResult groupResourceCalculationResult)
                {
                    // A define must have GlobalDefine scope as well as a requested name, so a
                    // define of another scope that shares the name is not reported.
                    var linesWithReferencedDefines = groupResourceCalculationResult.CostEstimateCalculationResult.LineResults.Where(result =>
                            result.ReferencedDefines.Values.Any(define => define.Scope == DefinedValueType.GlobalDefine && defineNamesToCheck.Contains(define.Name)));

                    foreach (var lineWithReferencedDefines in linesWithReferencedDefines)
                    {
                        var definesInTheSet = lineWithReferencedDefines.ReferencedDefines
                            .Where(x => x.Value.Scope == DefinedValueType.GlobalDefine)
                            .Where(define => defineNamesToCheck.Contains(define.Value.Name));

                        // A line referencing two requested defines adds its description twice,
                        // once with each name; the same define on three lines is added once per
                        // line.
                        foreach (var definesInSet in definesInTheSet)
                        {
                            check.ReferenceDescriptions.Add($"Group Resource Cost Estimate Line: {lineWithReferencedDefines.LineNumber}");
                            check.DefineNamesBeingReferenced.Add(definesInSet.Value.Name);
                        }
                    }
                }
            }
        }
    }
}
