/*
 * Describes one matrix item produced by a paste: its matrix id, its own id, location, name, cost
 * estimate template name and attributes keyed by string. The full constructor fills every member.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class MatrixItemPasteResponseDto
    {
        /// <summary>
        /// A private parameterless constructor lets protobuf-net build the instance, while other
        /// code must go through the full constructor.
        /// </summary>
        private MatrixItemPasteResponseDto() { }

        /// <summary>
        /// The arguments map one to one onto tags 1 to 6, in the same order.
        /// </summary>
        public MatrixItemPasteResponseDto(
            Guid matrixId,
            Guid id,
            MatrixItemLocation location,
            string name,
            string costEstimateTemplateName,
            Dictionary<string, decimal> attributes
            )
        {
            MatrixId = matrixId;
            Id = id;
            Location = location;
            Name = name;
            CostEstimateTemplateName = costEstimateTemplateName;
            // The caller's dictionary is kept by reference, so passing null leaves Attributes null
            // instead of the empty default.
            Attributes = attributes;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public MatrixItemLocation Location { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string CostEstimateTemplateName { get; set; }

        /// <summary>
        /// Keys are strings here, while MatrixAttributeUpdateResponseDto keys its original
        /// attributes by Guid; OverwriteList replaces the default dictionary on read.
        /// </summary>
        [ProtoMember(6, OverwriteList = true)]
        [DataMember]
        public Dictionary<string, decimal> Attributes { get; set; } = new Dictionary<string, decimal>();
    }
}
