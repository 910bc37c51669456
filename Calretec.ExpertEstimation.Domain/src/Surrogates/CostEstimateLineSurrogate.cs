/*
 * Carries one cost estimate line as a protobuf-net contract and converts it to and from the domain
 * CostEstimateLine through two implicit operators. Each ProtoMember number is that field's tag in
 * the serialized data, so renumbering or reusing a tag makes earlier payloads read into the wrong
 * property; new fields need fresh numbers. Both conversions pass the same fifteen values in the
 * same order, so a new field has to be added to the constructor, both operators and the domain
 * constructor together.
 */
using ProtoBuf;
using System;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CostEstimateLineSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public int LineNumber { get; }

        [ProtoMember(3)]
        public string Description { get; }

        /// <summary>
        /// The entered values are nullable, so an unset value stays distinct from zero through the
        /// round trip.
        /// </summary>
        [ProtoMember(4)]
        public decimal? EnteredQuantity { get; }

        [ProtoMember(5)]
        public decimal? EnteredProduction { get; }

        [ProtoMember(6)]
        public decimal? EnteredNumber { get; }

        [ProtoMember(7)]
        public Guid? ResourceId { get; }

        /// <summary>
        /// Matrix item identifier and highlight are held in surrogate form; the operators rely on
        /// implicit conversions between these and the domain types for those arguments.
        /// </summary>
        [ProtoMember(8)]
        public MatrixItemIdentifierSurrogate MatrixItemIdentifier { get; }

        [ProtoMember(9)]
        public string Formula { get; }

        [ProtoMember(10)]
        public bool IsExcluded { get; }

        [ProtoMember(11)]
        public NullableColorSurrogate Highlight { get; }

        [ProtoMember(12)]
        public bool IsBold { get; }

        [ProtoMember(13)]
        public bool IsUnderlined { get; }

        [ProtoMember(14)]
        public bool IsItalics { get; }

        [ProtoMember(15)]
        public string Tags { get; }

        /// <summary>
        /// Leaves every property at its default, such as Guid.Empty, false and null strings.
        /// </summary>
        public CostEstimateLineSurrogate()
        {
        }

        public CostEstimateLineSurrogate(Guid id, int lineNumber, string description, decimal? enteredQuantity, decimal? enteredProduction, decimal? enteredNumber, Guid? resourceId, MatrixItemIdentifierSurrogate matrixItemIdentifier, string formula, bool isExcluded, NullableColorSurrogate highlight, bool isBold, bool isUnderlined, bool isItalics, string tags)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            EnteredQuantity = enteredQuantity;
            EnteredProduction = enteredProduction;
            EnteredNumber = enteredNumber;
            ResourceId = resourceId;
            MatrixItemIdentifier = matrixItemIdentifier;
            Formula = formula;
            IsExcluded = isExcluded;
            Highlight = highlight;
            IsBold = isBold;
            IsUnderlined = isUnderlined;
            IsItalics = isItalics;
            Tags = tags;
        }

        /// <summary>
        /// A null line becomes null instead of throwing; otherwise each domain property is passed
        /// positionally to the surrogate constructor.
        /// </summary>
        public static implicit operator CostEstimateLineSurrogate(CostEstimateLine value)
        {
            return value == null ? null : new CostEstimateLineSurrogate(value.Id, value.LineNumber, value.Description, value.EnteredQuantity, value.EnteredProduction, value.EnteredNumber, value.ResourceId, value.MatrixItemIdentifier, value.Formula, value.IsExcluded, value.Highlight, value.IsBold, value.IsUnderlined, value.IsItalics, value.Tags);
        }

        /// <summary>
        /// Mirrors the previous operator, rebuilding the domain line from the stored values in the
        /// same argument order; a null surrogate yields null.
        /// </summary>
        public static implicit operator CostEstimateLine(CostEstimateLineSurrogate value)
        {
            return value == null ? null : new CostEstimateLine(value.Id, value.LineNumber, value.Description, value.EnteredQuantity, value.EnteredProduction, value.EnteredNumber, value.ResourceId, value.MatrixItemIdentifier, value.Formula, value.IsExcluded, value.Highlight, value.IsBold, value.IsUnderlined, value.IsItalics, value.Tags);
        }
    }
}
