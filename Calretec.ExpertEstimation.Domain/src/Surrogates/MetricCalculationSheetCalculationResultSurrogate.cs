/*
 * Converts one calculation sheet's result, meaning its id, per-line results and nullable total, to
 * a protobuf-net contract and back. Line results are converted one by one through the line
 * surrogate's operators, keeping their order. Both operators map null to null.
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
    public class MetricCalculationSheetCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public List<MetricCalculationSheetLineCalculationResultSurrogate> LineResults { get; }

        /// <summary>
        /// Nullable, so a sheet without a total round-trips as null instead of zero.
        /// </summary>
        [ProtoMember(3)]
        public decimal? Total { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. The empty list keeps LineResults non-null
        /// when a message has no lines.
        /// </summary>
        public MetricCalculationSheetCalculationResultSurrogate()
        {
            LineResults = new List<MetricCalculationSheetLineCalculationResultSurrogate>();
        }

        public MetricCalculationSheetCalculationResultSurrogate(Guid id,
            List<MetricCalculationSheetLineCalculationResultSurrogate> lineResults, decimal? total)
        {
            Id = id;
            LineResults = lineResults;
            Total = total;
        }

        public static implicit operator MetricCalculationSheetCalculationResultSurrogate(MetricCalculationSheetCalculationResult value)
        {
            // Each line result is cast to the concrete line class, so the line surrogate's
            // conversion, defined for that class, is the one applied.
            return value == null ? null : new MetricCalculationSheetCalculationResultSurrogate(
                value.Id,
                value.LineResults.Select(i => (MetricCalculationSheetLineCalculationResultSurrogate)(MetricCalculationSheetLineCalculationResult)i).ToList(),
                value.Total);
        }

        public static implicit operator MetricCalculationSheetCalculationResult(MetricCalculationSheetCalculationResultSurrogate value)
        {
            // A null LineResults is read as empty. Each line is converted to the concrete class
            // and then upcast to the interface the entity's constructor takes.
            return value == null ? null : new MetricCalculationSheetCalculationResult(
                value.Id,
                (value.LineResults ?? new List<MetricCalculationSheetLineCalculationResultSurrogate>())
                    .Select(i => (IMetricCalculationSheetLineCalculationResult)(MetricCalculationSheetLineCalculationResult)i)
                    .ToList(),
                value.Total);
        }
    }
}
