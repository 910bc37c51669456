/*
 * Converts a metric definition to a protobuf-net contract and back: its id, name, description,
 * optional minimum and maximum, result type and calculation sheet. The sheet is converted through
 * MetricCalculationSheetSurrogate's operators. Both operators here map null to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MetricSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        /// <summary>
        /// Minimum and Maximum are nullable, so an unset bound round-trips as null rather than
        /// zero.
        /// </summary>
        [ProtoMember(4)]
        public decimal? Minimum { get; }

        [ProtoMember(5)]
        public decimal? Maximum { get; }

        /// <summary>
        /// Stored as the enum's numeric value, so renumbering MetricResultType members would change
        /// how stored metrics read back.
        /// </summary>
        [ProtoMember(6)]
        public MetricResultType ResultType { get; }

        [ProtoMember(7)]
        public MetricCalculationSheetSurrogate CalculationSheet { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. A message without a sheet leaves
        /// CalculationSheet null.
        /// </summary>
        public MetricSurrogate()
        {
        }

        public MetricSurrogate(Guid id, string name, string description, decimal? minimum, decimal? maximum,
            MetricResultType resultType, MetricCalculationSheetSurrogate calculationSheet)
        {
            Id = id;
            Name = name;
            Description = description;
            Minimum = minimum;
            Maximum = maximum;
            ResultType = resultType;
            CalculationSheet = calculationSheet;
        }

        public static implicit operator MetricSurrogate(Metric value)
        {
            // The sheet is cast to the concrete sheet class before converting. A null sheet gives
            // a null CalculationSheet in the surrogate, because both casts pass null through.
            return value == null ? null : new MetricSurrogate(
                value.Id,
                value.Name,
                value.Description,
                value.Minimum,
                value.Maximum,
                value.ResultType,
                (MetricCalculationSheetSurrogate)(MetricCalculationSheet)value.CalculationSheet);
        }

        /// <summary>
        /// A missing sheet becomes an empty one, as the entity's constructor does.
        /// </summary>
        public static implicit operator Metric(MetricSurrogate value)
        {
            return value == null ? null : new Metric(
                value.Id,
                value.Name,
                value.Description,
                value.Minimum,
                value.Maximum,
                value.ResultType,
                value.CalculationSheet);
        }
    }
}
