/*
 * Finds cost estimate lines in one matrix's calculation results that reference any matrix
 * attribute named in the check, and records each hit on the check. Check picks the matrix by name
 * and skips matrix item results with no cost estimate result. For each remaining result it walks
 * every line, adding a line description and an attribute name for each matching attribute
 * reference.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfMatrixAttributes.AreBeingReferenced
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
            // SingleOrDefault throws if two results share the matrix name; no match gives null,
            // which ends the check with nothing recorded.
            var calcResults = _matricesCalculationResultsRepository.GetForRead(check.ProjectId).ItemsById.Values
                .SingleOrDefault(r => r.MatrixName == check.MatrixName);

            if (calcResults == null)
            {
                return;
            }

            var attributeNamesToCheck = check.AttributeNames;

            // The outer filter picks only matrix item results that contain a match somewhere, and
            // ToArray materialises them before iterating; the inner loops then test each line
            // again, so lines without matches add nothing.
            foreach (var mir in calcResults.Results.Where(mir => mir.CostEstimateCalculationResult != null &&
                                                                 mir.CostEstimateCalculationResult.LineResults.Any(lineResult =>
                                                                     lineResult.ReferencedDefines.Values.Any(define => define.Scope == DefinedValueType.MatrixAttribute &&
                                                                                                                       attributeNamesToCheck.Contains(define.Name)))).ToArray())
            {
                foreach (var lineResult in mir.CostEstimateCalculationResult.LineResults)
                {
                    foreach (var referencedDefine in lineResult.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.MatrixAttribute && attributeNamesToCheck.Contains(x.Value.Name)))
                    {
                        check.ReferenceDescriptions.Add($"Matrix Cost Estimate Line: {lineResult.LineNumber}");
                        check.AttributeNamesBeingReferenced.Add(referencedDefine.Value.Name);
                    }
                }
            }
        }
    }
}
