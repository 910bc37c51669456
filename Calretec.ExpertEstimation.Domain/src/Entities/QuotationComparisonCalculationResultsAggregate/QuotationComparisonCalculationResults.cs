/*
 * Holds all quotation comparison calculation results for one project, with the project id and last
 * calculated time passed to the base aggregate. Every constructor starts from a fresh empty list,
 * so Results is never null after construction. ReplaceQuotationComparisonResults swaps the list's
 * whole contents.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(QuotationComparisonCalculationResultsSurrogate))]
    public class QuotationComparisonCalculationResults : CalculatedAggregateWithinAProject, IQuotationComparisonCalculationResults
    {
        public QuotationComparisonCalculationResults()
        {
            Results = new List<IQuotationComparisonCalculationResult>();
        }

        public QuotationComparisonCalculationResults(Guid projectId)
            : base(projectId)
        {
            Results = new List<IQuotationComparisonCalculationResult>();
        }

        public QuotationComparisonCalculationResults(Guid projectId, DateTimeOffset? lastCalculated, List<IQuotationComparisonCalculationResult> results)
            : base(projectId, lastCalculated)
        {
            // A new list is built and filled instead of keeping the caller's list, so later edits
            // to the argument do not change this aggregate.
            Results = new List<IQuotationComparisonCalculationResult>();

            if (results != null)
            {
                Results.AddRange(results);
            }
        }

        /// <summary>
        /// The list itself is public, so callers can add or remove entries directly as well as
        /// through the replace method.
        /// </summary>
        public List<IQuotationComparisonCalculationResult> Results { get; private set; }

        public void ReplaceQuotationComparisonResults(IQuotationComparisonCalculationResult[] quotationComparisons)
        {
            // Clearing first means a null argument leaves Results empty.
            Results.Clear();

            if (quotationComparisons != null)
                Results.AddRange(quotationComparisons);
        }
    }
}
