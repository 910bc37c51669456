/*
 * Maps a take-off line to and from a protobuf surrogate: its number, comment, formula, define,
 * unit, attribute values keyed by Guid, text formatting flags and highlight colour. The colour
 * crosses as NullableColorSurrogate, and on the way back it passes through the WPF Color? type to
 * reach SerializableColor.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffLineSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int LineNumber { get; }

        [ProtoMember(3)]
        public string Comment { get; }

        [ProtoMember(4)]
        public string Formula { get; }

        [ProtoMember(5)]
        public string Define { get; }

        [ProtoMember(6)]
        public string Unit { get; }

        [ProtoMember(7)]
        public Dictionary<Guid, decimal?> AttributeValues { get; }

        [ProtoMember(8)]
        public bool IsBold { get; }

        [ProtoMember(9)]
        public bool IsUnderlined { get; }

        [ProtoMember(10)]
        public bool IsItalics { get; }

        [ProtoMember(11)]
        public NullableColorSurrogate Highlight { get; }

        /// <summary>
        /// Only the dictionary is initialised, so Highlight stays null when the stream carries no
        /// colour.
        /// </summary>
        public TakeOffLineSurrogate()
        {
            AttributeValues = new Dictionary<Guid, decimal?>();
        }

        public TakeOffLineSurrogate(Guid id, int lineNumber, string comment, string formula, string define, string unit,
            Dictionary<Guid, decimal?> attributeValues, bool isBold, bool isUnderlined, bool isItalics, NullableColorSurrogate highlight)
        {
            Id = id;
            LineNumber = lineNumber;
            Comment = comment;
            Formula = formula;
            Define = define;
            Unit = unit;
            AttributeValues = attributeValues;
            IsBold = isBold;
            IsUnderlined = isUnderlined;
            IsItalics = isItalics;
            Highlight = highlight;
        }

        public static implicit operator TakeOffLineSurrogate(TakeOffLine value)
        {
            // Attribute values are copied into a new dictionary, and a null becomes an empty one.
            // Highlight is passed straight to a NullableColorSurrogate parameter, so an implicit
            // conversion from the line's highlight type is applied here.
            return value == null ? null : new TakeOffLineSurrogate(
                value.Id,
                value.LineNumber,
                value.Comment,
                value.Formula,
                value.Define,
                value.Unit,
                new Dictionary<Guid, decimal?>(value.AttributeValues ?? new Dictionary<Guid, decimal?>()),
                value.IsBold,
                value.IsUnderlined,
                value.IsItalics,
                value.Highlight);
        }

        /// <summary>
        /// The constructor gives the line a new id, so the stored one is put back afterwards.
        /// </summary>
        public static implicit operator TakeOffLine(TakeOffLineSurrogate value)
        {
            // Two explicit casts are chained because C# applies at most one user-defined
            // conversion in a single conversion: first from the surrogate to
            // System.Windows.Media.Color?, then to SerializableColor. Attribute values are passed
            // without a copy and, unlike in the other direction, a null dictionary is not
            // replaced.
            return value == null ? null : new TakeOffLine(
                    value.LineNumber,
                    value.Comment,
                    value.Formula,
                    value.Define,
                    value.Unit,
                    value.AttributeValues,
                    value.IsBold,
                    value.IsUnderlined,
                    value.IsItalics,
                    (SerializableColor)(System.Windows.Media.Color?)value.Highlight)
                { Id = value.Id };
        }
    }
}
