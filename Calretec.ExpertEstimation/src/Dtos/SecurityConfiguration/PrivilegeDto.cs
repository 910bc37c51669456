/*
 * Describes one privilege as an Id, a display name and a scope. It is either built empty for
 * serializers and filled afterwards, or read off a privilege Type through extension methods.
 */
using Calretec.ExpertEstimation.Extensions;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration
{
    [ProtoContract]
    [DataContract]
    public class PrivilegeDto
    {
        public PrivilegeDto()
        {
        }

        public PrivilegeDto(Type privilegeType)
        {
            // All three values come from the same Type, so they describe one privilege; the Type's
            // scope is stored under Namespace.
            Id = privilegeType.GetPrivilegeId();
            Name = privilegeType.GetPrivilegeDisplayName();
            Namespace = privilegeType.GetPrivilegeScope();
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Namespace { get; set; }
    }
}
