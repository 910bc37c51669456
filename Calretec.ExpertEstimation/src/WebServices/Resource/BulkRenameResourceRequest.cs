/*
 * Request message wrapping one bulk rename DTO as protobuf field 1 and a data contract member.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [ProtoContract]
    [DataContract]
    public class BulkRenameResourceRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public BulkResourceRenameDto BulkRenameRequests { get; set; }
    }
}
