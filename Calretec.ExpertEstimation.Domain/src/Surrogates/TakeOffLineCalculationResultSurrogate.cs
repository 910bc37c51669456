/*
 * Maps one take-off line's calculation result to and from a protobuf surrogate: its total,
 * attribute values keyed by name, the defines its formula referenced, its unit and its role flags.
 * Going out, the collections are copied or rebuilt, so the surrogate does not hold the entity's
 * dictionaries. Coming back, each referenced define is converted through the concrete
 * ReferencedDefine type. Null collections become empty ones in both directions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffLineCalculationResultSurrogate
    {
        /// <summary>
        /// Tags 1 to 9 fix each member's place in stored data, so renumbering one would read older
        /// data into the wrong member.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int LineNumber { get; }

        [ProtoMember(3)]
        public decimal? Total { get; }

        [ProtoMember(4)]
        public Dictionary<string, decimal?> AttributeValues { get; }

        [ProtoMember(5)]
        public Dictionary<string, ReferenceDefineSurrogate> ReferencedDefines { get; }

        [ProtoMember(6)]
        public bool IsSummationLine { get; }

        [ProtoMember(7)]
        public bool LineIsExcludedFromFormulas { get; }

        [ProtoMember(8)]
        public bool IsContributingLine { get; }

        [ProtoMember(9)]
        public string Unit { get; }

        /// <summary>
        /// Both dictionaries start empty, so members absent from the stream read back as empty
        /// dictionaries.
        /// </summary>
        public TakeOffLineCalculationResultSurrogate()
        {
            AttributeValues = new Dictionary<string, decimal?>();
            ReferencedDefines = new Dictionary<string, ReferenceDefineSurrogate>();
        }

        public TakeOffLineCalculationResultSurrogate(Guid id, int lineNumber, decimal? total, Dictionary<string, decimal?> attributeValues,
            Dictionary<string, ReferenceDefineSurrogate> referencedDefines, bool isSummationLine, bool lineIsExcludedFromFormulas,
            bool isContributingLine, string unit)
        {
            Id = id;
            LineNumber = lineNumber;
            Total = total;
            AttributeValues = attributeValues;
            ReferencedDefines = referencedDefines;
            IsSummationLine = isSummationLine;
            LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
            IsContributingLine = isContributingLine;
            Unit = unit;
        }

        /// <summary>
        /// Each referenced define must be a ReferencedDefine, the only kind the calculation
        /// stores, or the cast throws.
        /// </summary>
        public static implicit operator TakeOffLineCalculationResultSurrogate(TakeOffLineCalculationResult value)
        {
            // new Dictionary copies the entries, so later edits to the entity's attribute values
            // do not reach the surrogate, and a null becomes an empty dictionary. For referenced
            // defines each key is kept and each value passes through ReferencedDefine into its
            // surrogate.
            return value == null ? null : new TakeOffLineCalculationResultSurrogate(
                value.Id,
                value.LineNumber,
                value.Total,
                new Dictionary<string, decimal?>(value.AttributeValues ?? new Dictionary<string, decimal?>()),
                (value.ReferencedDefines ?? new Dictionary<string, IReferenceDefine>())
                    .ToDictionaryWithCapacity(i => i.Key, i => (ReferenceDefineSurrogate)(ReferencedDefine)i.Value),
                value.IsSummationLine,
                value.LineIsExcludedFromFormulas,
                value.IsContributingLine,
                value.Unit);
        }

        public static implicit operator TakeOffLineCalculationResult(TakeOffLineCalculationResultSurrogate value)
        {
            // Attribute values are handed over without a copy. Each define surrogate is converted
            // to ReferencedDefine and then widened to IReferenceDefine, so the built dictionary
            // has IReferenceDefine values.
            return value == null ? null : new TakeOffLineCalculationResult(
                value.Id,
                value.LineNumber,
                value.Total,
                value.AttributeValues ?? new Dictionary<string, decimal?>(),
                (value.ReferencedDefines ?? new Dictionary<string, ReferenceDefineSurrogate>())
                    .ToDictionaryWithCapacity(i => i.Key, i => (IReferenceDefine)(ReferencedDefine)i.Value),
                value.IsSummationLine,
                value.LineIsExcludedFromFormulas,
                value.IsContributingLine,
                value.Unit);
        }
    }
}
