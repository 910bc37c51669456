/*
 * Converts a project's quotation comparison calculation results aggregate to and from a
 * protobuf-net contract. The conversion works down the tree: each child result goes through
 * QuotationComparisonCalculationResultSurrogate's own conversions. Version is not a constructor
 * argument of the aggregate, so it is restored through an object initializer. A null input gives
 * null in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuotationComparisonCalculationResultsSurrogate
    {
        /// <summary>
        /// Field numbers 1 to 4 identify members in the stored bytes. Renumbering or reusing one
        /// makes earlier stored data read into the wrong member.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public DateTimeOffset? LastCalculated { get; }

        [ProtoMember(3)]
        public List<QuotationComparisonCalculationResultSurrogate> Results { get; }

        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// Starts with an empty list, so an instance built through this constructor never has a
        /// null Results.
        /// </summary>
        public QuotationComparisonCalculationResultsSurrogate()
        {
            Results = new List<QuotationComparisonCalculationResultSurrogate>();
        }

        public QuotationComparisonCalculationResultsSurrogate(Guid projectId, DateTimeOffset? lastCalculated,
            List<QuotationComparisonCalculationResultSurrogate> results, int version)
        {
            ProjectId = projectId;
            LastCalculated = lastCalculated;
            Results = results;
            Version = version;
        }

        public static implicit operator QuotationComparisonCalculationResultsSurrogate(QuotationComparisonCalculationResults value)
        {
            // The surrogate's ProjectId comes from the aggregate's Id. Each result is first cast
            // from its interface to the concrete QuotationComparisonCalculationResult, which
            // throws InvalidCastException for any other implementation, and is then implicitly
            // converted to its surrogate.
            return value == null ? null : new QuotationComparisonCalculationResultsSurrogate(
                value.Id,
                value.LastCalculated,
                value.Results.Select(i => (QuotationComparisonCalculationResultSurrogate)(QuotationComparisonCalculationResult)i).ToList(),
                value.Version);
        }

        public static implicit operator QuotationComparisonCalculationResults(QuotationComparisonCalculationResultsSurrogate value)
        {
            // A null Results list is read as empty, so a result set with no entries still
            // rebuilds. The explicit Select type arguments make the list hold
            // IQuotationComparisonCalculationResult elements rather than the concrete class.
            return value == null ? null : new QuotationComparisonCalculationResults(
                    value.ProjectId,
                    value.LastCalculated,
                    (value.Results ?? new List<QuotationComparisonCalculationResultSurrogate>())
                        .Select<QuotationComparisonCalculationResultSurrogate, IQuotationComparisonCalculationResult>(i => (QuotationComparisonCalculationResult)i)
                        .ToList())
                { Version = value.Version };
        }
    }
}
