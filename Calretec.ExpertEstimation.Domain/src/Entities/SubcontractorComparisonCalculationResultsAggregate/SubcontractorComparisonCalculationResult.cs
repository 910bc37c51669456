/*
 * Holds the outcome of one subcontractor comparison: a result for each subcontractor plus summary
 * figures, all supplied at construction. Unlike the per-subcontractor result, these totals are
 * stored rather than recomputed from the list, so they match only what the constructor received.
 * The selected subcontractor's result is found on demand by matching its Id against the stored
 * selected identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(SubcontractorComparisonCalculationResultSurrogate))]
    public sealed class SubcontractorComparisonCalculationResult : Entity,
        ISubcontractorComparisonCalculationResult
    {
        /// <summary>
        /// The list reference never changes. Its contents change only through the constructor or
        /// through the mutable Results collection.
        /// </summary>
        private readonly List<ISubcontractorCalculationResult> _results = new List<ISubcontractorCalculationResult>();

        public SubcontractorComparisonCalculationResult()
        {
        }

        /// <summary>
        /// Scalar values are stored as given, with no check that they agree with the supplied
        /// results. A null results sequence leaves the list empty.
        /// </summary>
        public SubcontractorComparisonCalculationResult(Guid id,
                                                        IEnumerable<ISubcontractorCalculationResult> results,
                                                        decimal? quotedTotal,
                                                        decimal? selfPerformingTotal,
                                                        decimal? independentCostEstimateTotal,
                                                        decimal total,
                                                        int? rank,
                                                        decimal? percentDifference,
                                                        int noOfSubcontractorItems,
                                                        Guid selectedSubcontractorId)
            : base(id)
        {
            QuotedTotal = quotedTotal;
            SelfPerformingTotal = selfPerformingTotal;
            IndependentCostEstimateTotal = independentCostEstimateTotal;
            Total = total;
            Rank = rank;
            PercentDifference = percentDifference;
            NoOfSubcontractorItems = noOfSubcontractorItems;
            SelectedSubcontractorId = selectedSubcontractorId;
            if (results != null)
            {
                _results.AddRange(results);
            }
        }

        /// <summary>
        /// Exposes the live list. Additions or removals here do not update QuotedTotal, Total or
        /// the other stored figures.
        /// </summary>
        public ICollection<ISubcontractorCalculationResult> Results => _results;

        /// <summary>
        /// These are get-only and set once in the full constructor. The parameterless constructor
        /// leaves them at their type defaults.
        /// </summary>
        public decimal? QuotedTotal { get; }
        public decimal? SelfPerformingTotal { get; }
        public decimal? IndependentCostEstimateTotal { get; }
        public decimal Total { get; }
        public int? Rank { get; }
        public decimal? PercentDifference { get; }
        public int NoOfSubcontractorItems { get; }
        public Guid SelectedSubcontractorId { get; }

        /// <summary>
        /// Scans the list in order. It returns the first result whose Id matches, or null when none
        /// does, so callers must handle a missing selection.
        /// </summary>
        public ISubcontractorCalculationResult GetSelectedSubcontractorCalculationResult()
        {
            return _results.FirstOrDefault(result => result.Id == SelectedSubcontractorId);
        }
    }
}
