/*
 * Holds the set of privilege ids granted at each node id for one user; a HashSet per node keeps a
 * privilege at most once per node.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration
{
    [ProtoContract]
    [DataContract]
    public class UserPrivilegeResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid UserId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, HashSet<Guid>> PrivilegesByNodeId { get; set; } = new Dictionary<Guid, HashSet<Guid>>();
    }
}
