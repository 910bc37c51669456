/*
 * Describes one line of a cost estimate: its id and line number, a name and formula, optional
 * quantity, production and number values, an optional resource with its unit, an exclusion flag, a
 * matrix item identifier, display formatting and tags. It is serialized with protobuf tags 1 to 16
 * and as a data contract, and is also marked for binary serialization.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates
{
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class CostEstimateLineDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int LineNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Formula { get; set; }

        /// <summary>
        /// Quantity, Production and Number are nullable, so an unset value stays distinct from
        /// zero.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public decimal? Quantity { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public decimal? Production { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public decimal? Number { get; set; }

        /// <summary>
        /// Nullable, so a line need not point at a resource.
        /// </summary>
        [ProtoMember(8)]
        [DataMember]
        public Guid? ResourceId { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public bool IsExcluded { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        [ProtoMember(11)]
        [DataMember]
        public SerializableColor Highlight { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public bool IsBold { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public bool IsUnderlined { get; set; }

        [ProtoMember(14)]
        [DataMember]
        public bool IsItalics { get; set; }

        [ProtoMember(15)]
        [DataMember]
        public string Tags { get; set; }

        [ProtoMember(16)]
        [DataMember]
        public string ResourceUnit { get; set; }
    }
}
