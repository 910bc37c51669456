/*
 * Rolls per-item calculation results for one subcontractor up into totals, alongside the
 * independent cost estimate result it is compared against. The item results live in a private list
 * that is exposed as a mutable collection. Each total getter sums over that list on every read, so
 * the totals always reflect its current contents. PercentageDifference and Rank are plain settable
 * values assigned from outside, not computed here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(SubcontractorCalculationResultSurrogate))]
    public sealed class SubcontractorCalculationResult : Entity,
                                                         ISubcontractorCalculationResult
    {
        /// <summary>
        /// The list reference never changes. Its contents change only through the constructor or
        /// through callers adding to Results.
        /// </summary>
        private readonly List<ISubcontractorItemCalculationResult> _results = new List<ISubcontractorItemCalculationResult>();

        public SubcontractorCalculationResult()
        {
        }

        /// <summary>
        /// Passes null results to the fuller constructor, so the new instance starts with an empty
        /// item list.
        /// </summary>
        public SubcontractorCalculationResult(Guid id,
                                              ICostEstimateCalculationResult independentCostEstimateCalculationResult)
            : this(id, independentCostEstimateCalculationResult, null)
        {
        }

        public SubcontractorCalculationResult(Guid id,
                                              ICostEstimateCalculationResult independentCostEstimateCalculationResult,
                                              IEnumerable<ISubcontractorItemCalculationResult> results)
            : base(id)
        {
            IndependentCostEstimateCalculationResult = independentCostEstimateCalculationResult;
            // A null sequence is tolerated and leaves the list empty.
            if (results != null)
            {
                _results.AddRange(results);
            }
        }

        /// <summary>
        /// Returns the live list itself, so items a caller adds or removes through it immediately
        /// change every total below.
        /// </summary>
        public ICollection<ISubcontractorItemCalculationResult> Results => _results;

        public ICostEstimateCalculationResult IndependentCostEstimateCalculationResult { get; }
        public decimal? PercentageDifference { get; set; }
        public int? Rank { get; set; }

        /// <summary>
        /// Returns null rather than zero when there are no items, which separates "nothing quoted"
        /// from a zero sum. Within a non-empty list, a null item value counts as 0: items of 100,
        /// null and 50 give 150.
        /// </summary>
        public decimal? QuotedTotalFactored
        {
            get { return this._results.Count == 0 ? (decimal?)null : this._results.Sum(result => result.QuotedTotalFactored ?? 0); }
        }

        public decimal? IndependentCostEstimateAllocatedTotal
        {
            get { return this._results.Count == 0 ? (decimal?)null : this._results.Sum(result => result.IndependentCostEstimateAllocatedTotal ?? 0); }
        }

        public decimal? SelfPerformingTotal
        {
            // Adds each item's cost estimate calculation total, with no substitution for null
            // values.
            get { return this._results.Count == 0 ? (decimal?)null : this._results.Sum(result => result.CostEstimateCalculationResult.Total); }
        }

        /// <summary>
        /// Unlike the nullable totals above, this one returns zero for an empty list. Callers
        /// therefore cannot tell "no items" from a real zero here.
        /// </summary>
        public decimal Total
        {
            get { return this._results.Count == 0 ? decimal.Zero : this._results.Sum(result => result.Total); }
        }
    }
}
