/*
 * Converts a project's metric calculation results to a protobuf-net contract and back: the
 * per-sheet results, the last-calculated time and a version number. The entity's Id is stored as
 * ProjectId and passed back as the first constructor argument. Each sheet result goes through its
 * own surrogate's conversions, and both operators map null to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MetricCalculationResultsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<MetricCalculationSheetCalculationResultSurrogate> Results { get; }

        /// <summary>
        /// Nullable, so results that have never been calculated round-trip with no time rather than
        /// a default date.
        /// </summary>
        [ProtoMember(3)]
        public DateTimeOffset? LastCalculated { get; }

        /// <summary>
        /// Version travels with the results, so a round trip keeps the entity's version number.
        /// </summary>
        [ProtoMember(4)]
        public int Version { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. The empty list keeps Results non-null
        /// when the message has no sheet results.
        /// </summary>
        public MetricCalculationResultsSurrogate()
        {
            Results = new List<MetricCalculationSheetCalculationResultSurrogate>();
        }

        public MetricCalculationResultsSurrogate(Guid projectId, List<MetricCalculationSheetCalculationResultSurrogate> results,
            DateTimeOffset? lastCalculated, int version)
        {
            ProjectId = projectId;
            Results = results;
            LastCalculated = lastCalculated;
            Version = version;
        }

        public static implicit operator MetricCalculationResultsSurrogate(MetricCalculationResults value)
        {
            // Each result is cast to the concrete sheet result class, so the sheet surrogate's
            // conversion, defined for that class, applies.
            return value == null ? null : new MetricCalculationResultsSurrogate(
                value.Id,
                value.Results.Select(i => (MetricCalculationSheetCalculationResultSurrogate)(MetricCalculationSheetCalculationResult)i).ToList(),
                value.LastCalculated,
                value.Version);
        }

        public static implicit operator MetricCalculationResults(MetricCalculationResultsSurrogate value)
        {
            // Version isn't a constructor argument, so the object initializer sets it after
            // construction. A null results list is read as empty.
            return value == null ? null : new MetricCalculationResults(
                    value.ProjectId,
                    (value.Results ?? new List<MetricCalculationSheetCalculationResultSurrogate>())
                        .Select(i => (IMetricCalculationSheetCalculationResult)(MetricCalculationSheetCalculationResult)i)
                        .ToList(),
                    value.LastCalculated)
                { Version = value.Version };
        }
    }
}
