/*
 * Project-level container for every subcontractor comparison result, with the project id and
 * last-calculated time handled by the base class. Results come in at construction or are replaced
 * as a whole through SetResults. Outside code sees them only as a read-only collection.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(SubcontractorComparisonCalculationResultsSurrogate))]
    public class SubcontractorComparisonCalculationResults : CalculatedAggregateWithinAProject
    {
        private readonly List<ISubcontractorComparisonCalculationResult> _results = new List<ISubcontractorComparisonCalculationResult>();

        public SubcontractorComparisonCalculationResults()
        {
        }

        public SubcontractorComparisonCalculationResults(Guid projectId)
            : base(projectId)
        {
        }

        public SubcontractorComparisonCalculationResults(Guid projectId,
                                                         IReadOnlyCollection<ISubcontractorComparisonCalculationResult> results,
                                                         DateTimeOffset? lastCalculated)
            : base(projectId, lastCalculated)
        {
            // A null collection is tolerated and leaves the results empty.
            if (results != null)
                _results.AddRange(results);
        }

        /// <summary>
        /// A read-only view of the live list, so holders of it see later SetResults replacements.
        /// </summary>
        public IReadOnlyCollection<ISubcontractorComparisonCalculationResult> Results => _results;

        /// <summary>
        /// Clears before adding, so this replaces the results rather than merging them. A null
        /// argument makes AddRange throw after the clear, which leaves the list empty.
        /// </summary>
        public void SetResults(IEnumerable<ISubcontractorComparisonCalculationResult> results)
        {
            _results.Clear();
            _results.AddRange(results);
        }
    }
}
