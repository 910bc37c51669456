/*
 * Request carrying one Guid, MatrixId, as protobuf field 1 and a DataContract member.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Security.Claims;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class GetMatrixAttributesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Field number 1 is part of the wire format; renumbering it breaks clients still sending
        /// the old tag.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid MatrixId { get; set; }
    }
}
