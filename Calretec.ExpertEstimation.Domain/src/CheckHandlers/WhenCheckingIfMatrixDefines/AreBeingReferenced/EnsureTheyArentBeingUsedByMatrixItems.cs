/*
 * Records which matrix defines named in the check are referenced by the cost estimate lines of
 * matrix items in the named matrix. Check finds that matrix's calculation results and keeps matrix
 * item results whose cost estimate result has at least one line referencing a checked define of
 * MatrixDefine scope. For each such reference it adds the line-number description and the define
 * name to the check.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfMatrixDefines.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByMatrixItems
        : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;

        public EnsureTheyArentBeingUsedByMatrixItems(IMatricesCalculationResultsRepository matricesCalculationResultsRepository)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            // Matrices are matched by name; more than one result with this name makes
            // SingleOrDefault throw, and none leaves the check untouched.
            var calcResults = _matricesCalculationResultsRepository.GetForRead(check.ProjectId).ItemsById.Values
                .SingleOrDefault(r => r.MatrixName == check.MatrixName);

            if (calcResults == null)
            {
                return;
            }

            var defineNamesToCheck = check.DefineNames;

            foreach (var mir in calcResults.Results.Where(mir => mir.CostEstimateCalculationResult != null &&
                                                                 mir.CostEstimateCalculationResult.LineResults.Any(lineResult =>
                                                                     lineResult.ReferencedDefines.Values.Any(define => define.Scope == DefinedValueType.MatrixDefine &&
                                                                                                                       defineNamesToCheck.Contains(define.Name)))).ToArray())
            {
                foreach (var lineResult in mir.CostEstimateCalculationResult.LineResults)
                {
                    foreach (var referencedDefine in lineResult.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.MatrixDefine && defineNamesToCheck.Contains(x.Value.Name)))
                    {
                        check.ReferenceDescriptions.Add($"Matrix Cost Estimate Line: {lineResult.LineNumber}");
                        check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                    }
                }
            }
        }
    }
}
