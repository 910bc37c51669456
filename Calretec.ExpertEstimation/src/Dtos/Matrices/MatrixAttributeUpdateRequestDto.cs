using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    [ProtoContract]
    [DataContract]
    public class MatrixAttributeUpdateRequestDto
    {
        /// <summary>
        /// The item is named and also placed by Location, and the update carries both.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string MatrixItemName { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public MatrixItemLocation Location { get; set; }

        /// <summary>
        /// With OverwriteList, a received dictionary replaces the initialized empty one instead of
        /// merging into it, so no stale entries survive deserialization.
        /// </summary>
        [DataMember]
        [ProtoMember(3, OverwriteList = true)]
        public Dictionary<Guid, decimal> NewValues { get; set; } = new Dictionary<Guid, decimal>();

        /// <summary>
        ///     This should be supplied if we are renaming the matrix item as part of 
        ///     the update-operation. Generally, this is used when we are updating the cost 
        ///     estimate for a matrix item and the name has changed as part of going through 
        ///     the paste-item-level conflict resolution process.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public string ReplacementMatrixItemName { get; set; }
        /// <summary>
        /// Tag 5 follows the replacement name and must stay unique within this contract.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public string MatrixCostEstimateTemplateName { get; set; }
    }
}
