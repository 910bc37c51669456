/*
 * Request message carrying a new resource DTO and an optional lock scope identifier, serializable
 * by protobuf-net and by data contract serializers.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [ProtoContract]
    [DataContract]
    public class AddResourceWithDtoRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public ResourceDto NewResource { get; set; }

        /// <summary>
        /// Nullable, so a request may omit the lock scope; protobuf-net writes no field 2 when it
        /// is null.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Guid? LockScope { get; set; }
    }
}
