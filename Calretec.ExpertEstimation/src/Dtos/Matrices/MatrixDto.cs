/*
 * Base transfer shape of a matrix: its identity, text, unit, default quantity and two lock ids.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for Matrix.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(10001, typeof(MatrixWithCostEstimateTemplatesDto))]
    [ProtoInclude(10002, typeof(MatrixWithItemsDto))]
    [DataContract]
    public class MatrixDto
    {
        /// <summary>
        /// Base members use tags from 1001, and the subtypes are included under 10001 and 10002.
        /// Subtype fields tagged from 1 therefore sit in their own nested message and never clash
        /// with these.
        /// </summary>
        [ProtoMember(1001)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(1002)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(1003)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(1004)]
        [DataMember]
        public string Unit { get; set; }

        [ProtoMember(1005)]
        [DataMember]
        public decimal DefaultQuantity { get; set; }

        [ProtoMember(1006)]
        [DataMember]
        public Guid MatrixAttributesLockId { get; set; }

        [ProtoMember(1007)]
        [DataMember]
        public Guid MatrixDefinesLockId { get; set; }
    }
}
