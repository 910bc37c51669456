/*
 * Describes one matrix item's attribute update inside a response: the item's current and original
 * names, its location, its cost estimate template name, and the original attribute values keyed by
 * Guid.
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
    public class MatrixAttributeUpdateResponseDto
    {
        /// <summary>
        /// A protected parameterless constructor lets protobuf-net and subclasses create an empty
        /// instance, while other callers must supply all five values.
        /// </summary>
        protected MatrixAttributeUpdateResponseDto() { }

        /// <summary>
        /// The parameter order differs from the tag order: the template name is third here but has
        /// tag 5, and the original name is last but has tag 4.
        /// </summary>
        public MatrixAttributeUpdateResponseDto(string matrixItemName, MatrixItemLocation location, string matrixCostEstimateTemplateName, Dictionary<Guid, decimal> originalAttributes, string originalMatrixItemName)
        {
            MatrixItemName = matrixItemName;
            Location = location;
            MatrixCostEstimateTemplateName = matrixCostEstimateTemplateName;
            // The caller's dictionary is stored by reference and replaces the empty default, so
            // later changes by the caller show up here, and a null argument leaves the property
            // null.
            OriginalAttributes = originalAttributes;
            OriginalMatrixItemName = originalMatrixItemName;
        }

        [ProtoMember(1)]
        [DataMember]
        public string MatrixItemName { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public MatrixItemLocation Location { get; set; }

        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> OriginalAttributes { get; set; } = new Dictionary<Guid, decimal>();

        [ProtoMember(4)]
        [DataMember]
        public string OriginalMatrixItemName { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public string MatrixCostEstimateTemplateName { get; set; }
    }
}
