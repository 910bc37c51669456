/*
 * A project's set of subcontractor comparisons is kept one-to-one with the project, so the
 * aggregate's Id is passed as the project id in its facts. AddComparison enforces unique names,
 * ignoring case, before adding and raising SubcontractorComparisonAdded. RemoveComparisons
 * collects the comparisons matching the given ids, validates all of them through
 * TryRemoveComparisons, and only then removes them and raises SubcontractorComparisonsRemoved. If
 * any one fails, none is removed.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate
{
    [ProtoContract(Surrogate = typeof(SubcontractorComparisonsSurrogate))]
    public class SubcontractorComparisons : OneToOneAggregateOfAProject
    {
        /// <summary>
        /// Holds the comparisons, exposed read-only through Comparisons.
        /// </summary>
        private readonly List<ISubcontractorComparison> _comparisons = new List<ISubcontractorComparison>();

        public SubcontractorComparisons()
        { }

        public SubcontractorComparisons(Guid projectId)
            : base(projectId)
        { }

        [JsonConstructor]
        public SubcontractorComparisons(Guid projectId, IEnumerable<SubcontractorComparison> comparisons)
            : this(projectId)
        {
            if (comparisons != null)
                _comparisons.AddRange(comparisons);
        }

        public IReadOnlyCollection<ISubcontractorComparison> Comparisons => _comparisons;

        public void AddComparison(ISubcontractorComparison comparison)
        {
            // "Walls" and "WALLS" count as the same name under the current culture.
            if (_comparisons.Any(c => string.Equals(c.Name, comparison.Name, System.StringComparison.CurrentCultureIgnoreCase)))
                throw new ExpertEstimationException("Subcontractor Comparison names must be unique");

            _comparisons.Add(comparison);

            DomainFacts.Raise(new SubcontractorComparisonAdded(Id, comparison.Id, _comparisons.Any()));
        }

        public ISubcontractorComparison[] RemoveComparisons(Guid[] ids)
        {
            // Ids that match no comparison are skipped. If none match, nothing is removed, but the
            // fact is still raised with an empty array.
            var removed = _comparisons.Where(c => ids.Contains(c.Id)).ToArray();

            // Validation runs before RemoveRange, which is what makes the removal all-or-nothing.
            if (!TryRemoveComparisons(removed, out var errorMessage))
                throw new ExpertEstimationException(errorMessage);

            _comparisons.RemoveRange(removed);

            DomainFacts.Raise(new SubcontractorComparisonsRemoved(Id, removed, _comparisons.Count > 0));
            
            return removed;
        }

        /// <summary>
        /// A comparison may be deleted only if it has a bidder for which
        /// IsSelfPerformingSubcontractor is true, and that bidder is the selected one. It stops at
        /// the first comparison that fails and reports only that one.
        /// </summary>
        static bool TryRemoveComparisons(ISubcontractorComparison[] comparisons, out string errorMessage)
        {
            errorMessage = string.Empty;

            foreach (var comparison in comparisons)
            {
                var selfPerformingSubcontractor = comparison.Subcontractors.FirstOrDefault(sc => sc.IsSelfPerformingSubcontractor);

                if (selfPerformingSubcontractor == null)
                {
                    errorMessage = $"Subcontract Comparison '{comparison.Name} ({comparison.Id})' is missing a Self-performing subcontractor.";
                    return false;
                }

                // For example, a comparison with a self-performing bidder S and another bidder B,
                // where B is selected, fails here until S is selected again.
                if (comparison.SelectedSubcontractorId != selfPerformingSubcontractor.Id)
                {

                    errorMessage = $"Subcontract Comparison '{comparison.Name} ({comparison.Id})' cannot be deleted if it has not been assigned the original Self-performing subcontractor.";
                    return false;
                }
            }

            return true;
        }
    }
}
