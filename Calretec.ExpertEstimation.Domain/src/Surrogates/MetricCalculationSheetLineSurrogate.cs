/*
 * Converts a line of a metric calculation sheet to a protobuf-net contract and back: its id,
 * number, description, formula and display formatting. The entity's Formatting object is flattened
 * into three style flags and a highlight colour. The reverse operator passes those four values
 * straight to the entity's constructor. Both operators map null to null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class MetricCalculationSheetLineSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int LineNumber { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public string Formula { get; }

        [ProtoMember(5)]
        public bool IsItalics { get; }

        [ProtoMember(6)]
        public bool IsBold { get; }

        [ProtoMember(7)]
        public bool IsUnderlined { get; }

        /// <summary>
        /// A line with no formatting stores a null highlight here.
        /// </summary>
        [ProtoMember(8)]
        public SerializableColor Highlight { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. No defaults are needed, since the line
        /// holds no collections.
        /// </summary>
        public MetricCalculationSheetLineSurrogate()
        {
        }

        public MetricCalculationSheetLineSurrogate(Guid id, int lineNumber, string description, string formula,
            bool isItalics, bool isBold, bool isUnderlined, SerializableColor highlight)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Formula = formula;
            IsItalics = isItalics;
            IsBold = isBold;
            IsUnderlined = isUnderlined;
            Highlight = highlight;
        }

        public static implicit operator MetricCalculationSheetLineSurrogate(MetricCalculationSheetLine value)
        {
            // A null Formatting gives false for each style flag and a null highlight, so a line
            // without formatting is stored like one with every style off. Example: a line
            // formatted bold only stores IsItalics false, IsBold true and IsUnderlined false.
            return value == null ? null : new MetricCalculationSheetLineSurrogate(
                value.Id,
                value.LineNumber,
                value.Description,
                value.Formula,
                value.Formatting?.IsItalics ?? false,
                value.Formatting?.IsBold ?? false,
                value.Formatting?.IsUnderlined ?? false,
                value.Formatting?.Highlight);
        }

        public static implicit operator MetricCalculationSheetLine(MetricCalculationSheetLineSurrogate value)
        {
            // The flags and highlight are passed as separate arguments, so the entity's
            // constructor decides how they become formatting again.
            return value == null ? null : new MetricCalculationSheetLine(
                value.Id,
                value.LineNumber,
                value.Description,
                value.Formula,
                value.IsItalics,
                value.IsBold,
                value.IsUnderlined,
                value.Highlight);
        }
    }
}
