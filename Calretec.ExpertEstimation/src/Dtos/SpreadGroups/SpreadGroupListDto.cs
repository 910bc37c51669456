/*
 * Holds a VersionHash, the spread groups and the UpdateSpreadGroupRequestDto list. Both lists
 * start empty. SpreadGroups is virtual, so a subclass may override it.
 */
using Calretec.ExpertEstimation.WebServices.SpreadGroup;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadGroups
{
    [ProtoContract]
    [DataContract]
    public class SpreadGroupListDto
    {
        [ProtoMember(1)]
        [DataMember]
        public int VersionHash { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public virtual List<SpreadGroupDto> SpreadGroups { get; set; } = new List<SpreadGroupDto>();

        [ProtoMember(3)]
        [DataMember]
        public List<UpdateSpreadGroupRequestDto> UpdateRequests { get; set; } = new List<UpdateSpreadGroupRequestDto>();
    }
}
