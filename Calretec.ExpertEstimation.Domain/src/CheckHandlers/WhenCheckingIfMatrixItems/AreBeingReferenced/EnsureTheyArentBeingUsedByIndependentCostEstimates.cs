/*
 * Reports which of the requested matrix items appear on independent cost estimates held by quoters
 * in the project's quotation comparisons. Each comparison with at least one such quoter yields one
 * result line naming it. The requested identifiers found on those quoters' estimate lines are
 * merged into the check.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfMatrixItems.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByIndependentCostEstimates
        : CheckHandlerBase,
            ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IQuotationComparisonRepository _quotationComparisonRepository;

        public EnsureTheyArentBeingUsedByIndependentCostEstimates(
            IQuotationComparisonRepository quotationComparisonRepository
        )
        {
            _quotationComparisonRepository = quotationComparisonRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var quotationComparisons = _quotationComparisonRepository.GetForRead(check.ProjectId);

            // Identifiers pair check.MatrixName with each requested item name, so only items of
            // that one matrix are searched for.
            var matrixItemIdentifiersToCheck = check.MatrixItems
                .Select(r => new MatrixItemIdentifier(check.MatrixName, r.MatrixItemName))
                .ToArray();

            // Quoters without an independent cost estimate are skipped, and estimate lines with no
            // identifier never match.
            foreach (var qc in quotationComparisons.Comparisons.Where(i =>
                         i.QuotationComparisonQuoterList.Quoters.Any(q =>
                             q.IndependentCostEstimate != null && q.IndependentCostEstimate.Lines.Any(l =>
                                 l.MatrixItemIdentifier != null && matrixItemIdentifiersToCheck.Contains(l.MatrixItemIdentifier)
                             )
                         )
                     )
                    )
            {
                check.CheckResults.Add($"Quotation Comparison: {qc.Name}");

                // The quoter filter is applied again here so that identifiers are gathered only
                // from the quoters that matched, while the comparison itself is reported just once
                // above.
                foreach (var independentCostEstimate in qc.QuotationComparisonQuoterList.Quoters.Where(q =>
                     q.IndependentCostEstimate != null && q.IndependentCostEstimate.Lines.Any(l => l.MatrixItemIdentifier != null && matrixItemIdentifiersToCheck.Contains(l.MatrixItemIdentifier))
                     ))
                {
                    // Intersect keeps only requested identifiers, without duplicates, so unrelated
                    // matrix items on the same estimate are not marked as referenced.
                    check.MatrixItemsBeingReferenced.UnionWith(independentCostEstimate.IndependentCostEstimate.Lines
                        .WithoutNullElements(l => l.MatrixItemIdentifier).Select(l => l.MatrixItemIdentifier)
                        .Intersect(matrixItemIdentifiersToCheck));
                }
            }
        }
    }
}
