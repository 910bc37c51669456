/*
 * Carries one security group as an Id, a GroupName and an ApiKey, marked for protobuf-net under
 * tags 1 to 3 and for DataContractSerializer.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration
{
    [ProtoContract]
    [DataContract]
    public class GroupDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string GroupName { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string ApiKey { get; set; }
    }
}
