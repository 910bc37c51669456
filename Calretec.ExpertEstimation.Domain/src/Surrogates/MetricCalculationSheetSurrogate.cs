/*
 * Converts a metric calculation sheet, which here is just its ordered list of lines, to a
 * protobuf-net contract and back. Each line goes through the line surrogate's operators, and both
 * operators map null to null.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MetricCalculationSheetSurrogate
    {
        [ProtoMember(1)]
        public List<MetricCalculationSheetLineSurrogate> Lines { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. The empty list keeps Lines non-null when
        /// a message has no lines.
        /// </summary>
        public MetricCalculationSheetSurrogate()
        {
            Lines = new List<MetricCalculationSheetLineSurrogate>();
        }

        public MetricCalculationSheetSurrogate(List<MetricCalculationSheetLineSurrogate> lines)
        {
            Lines = lines;
        }

        public static implicit operator MetricCalculationSheetSurrogate(MetricCalculationSheet value)
        {
            // Lines are cast to the concrete line class, so the line surrogate's conversion,
            // defined for that class, applies.
            return value == null ? null : new MetricCalculationSheetSurrogate(
                value.Lines.Select(i => (MetricCalculationSheetLineSurrogate)(MetricCalculationSheetLine)i).ToList());
        }

        public static implicit operator MetricCalculationSheet(MetricCalculationSheetSurrogate value)
        {
            // A null Lines is read as empty, giving a sheet with no lines. Each line is upcast to
            // the interface type the constructor takes.
            return value == null ? null : new MetricCalculationSheet(
                (value.Lines ?? new List<MetricCalculationSheetLineSurrogate>())
                    .Select(i => (IMetricCalculationSheetLine)(MetricCalculationSheetLine)i)
                    .ToList());
        }
    }
}
