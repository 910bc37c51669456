/*
 * Maps each node Id to a flag for one privilege at that node; the dictionary starts empty, not
 * null, so callers can add to it directly.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SecurityConfiguration
{
    [ProtoContract]
    [DataContract]
    public class PrivilegeTypeResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, bool> HasPrivilegeByNodeId { get; set; } = new Dictionary<Guid, bool>();
    }
}
