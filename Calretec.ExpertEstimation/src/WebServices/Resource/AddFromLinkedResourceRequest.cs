/*
 * Request message carrying two identifiers, a linked project and a linked resource. It is
 * serializable both by protobuf-net, as fields 1 and 2, and by data contract serializers.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [ProtoContract]
    [DataContract]
    public class AddFromLinkedResourceRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid LinkedProjectId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid LinkedResourceId { get; set; }
    }
}
