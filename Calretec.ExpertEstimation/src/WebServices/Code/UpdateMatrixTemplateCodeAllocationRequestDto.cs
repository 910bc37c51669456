/*
 * Identifies a matrix, a matrix template, a code set and a code, plus a boolean flag, using
 * protobuf tags 1 to 3, 200 and 201.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateMatrixTemplateCodeAllocationRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid MatrixTemplateId { get; set; }

        /// <summary>
        /// Defaults to false, so a new instance that never sets it sends false.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public bool ClearAllocation { get; set; }
        
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }
    }
}
