/*
 * Carries one cost estimate line (its quantities, formula, resource link, exclusion flag, matrix
 * position, text formatting and tags) as a mutable record that DataContract and protobuf-net can
 * serialize.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.ReInsert
{
    [DataContract(Name = "CostEstimateReInsert", Namespace = "http://calretec.com.au/ExpertEstimation")]
    [Serializable, ProtoContract]
    public class CostEstimateLineReInsertModel
    {
        /// <summary>
        /// Protobuf tags 1 to 15 identify members on the wire, so renumbering any of them stops
        /// earlier serialized lines from reading back correctly.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember, ProtoMember(2)]
        public int LineNumber { get; set; }

        [DataMember, ProtoMember(3)]
        public string Description { get; set; }

        /// <summary>
        /// Quantity, Production and Number are nullable so a line can hold no value at all, which
        /// stays distinct from 0.
        /// </summary>
        [DataMember, ProtoMember(4)]
        public decimal? Quantity { get; set; }

        [DataMember, ProtoMember(5)]
        public decimal? Production { get; set; }

        [DataMember, ProtoMember(6)]
        public decimal? Number { get; set; }

        [DataMember, ProtoMember(7)]
        public Guid? ResourceId { get; set; }

        [DataMember, ProtoMember(8)]
        public string Formula { get; set; }

        [DataMember, ProtoMember(9)]
        public bool IsExcluded { get; set; }

        [DataMember, ProtoMember(10)]
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        [DataMember, ProtoMember(11)]
        public SerializableColor Highlight { get; set; }

        [DataMember, ProtoMember(12)]
        public bool IsBold { get; set; }

        [DataMember, ProtoMember(13)]
        public bool IsUnderlined { get; set; }

        [DataMember, ProtoMember(14)]
        public bool IsItalics { get; set; }

        [DataMember, ProtoMember(15)]
        public string Tags { get; set; }

        /// <summary>
        /// Used by serializers and object initializers; leaves every member at its default, such as
        /// Guid.Empty, 0, null or false.
        /// </summary>
        public CostEstimateLineReInsertModel()
        {
        }

        /// <summary>
        /// Parameter order differs from tag order: formula comes fourth here but is tag 8, so
        /// positional callers must follow this list, not the member layout.
        /// </summary>
        public CostEstimateLineReInsertModel(Guid id, int lineNumber, string description, string formula,
            decimal? quantity, decimal? production, decimal? number, Guid? resourceId,
            bool isExcluded, MatrixItemIdentifier matrixItemIdentifier, SerializableColor highlight, bool isBold,
            bool isUnderlined, bool isItalics, string tags)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Formula = formula;
            Quantity = quantity;
            Production = production;
            Number = number;
            ResourceId = resourceId;
            IsExcluded = isExcluded;
            MatrixItemIdentifier = matrixItemIdentifier;
            Highlight = highlight;
            IsBold = isBold;
            IsUnderlined = isUnderlined;
            IsItalics = isItalics;
            Tags = tags;
        }
    }
}
