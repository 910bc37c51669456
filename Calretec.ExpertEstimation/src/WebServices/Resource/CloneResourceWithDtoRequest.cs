/*
 * Request message naming the resource to copy from by identifier, the resource DTO to create, and
 * an optional lock scope.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [ProtoContract]
    [DataContract]
    public class CloneResourceWithDtoRequest : IRequest
    {
        /// <summary>
        /// Field numbers 1 to 3 are each property's wire identity; renumbering breaks protobuf
        /// compatibility with existing peers.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid SourceResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public ResourceDto Resource { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public Guid? LockScope { get; set; }
    }
}
