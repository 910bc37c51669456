/*
 * Bundles one take-off's id, an integer VersionHash and its global defines for serialization. The
 * virtual defines list starts empty rather than null.
 */
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class TakeOffDefineListDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid TakeOffId{get;set;}

        [ProtoMember(2)]
        [DataMember]
        public int VersionHash{get;set;}

        [ProtoMember(3)]
        [DataMember]
        public virtual List<GlobalDefineDto> TakeOffDefines { get; set; } = new List<GlobalDefineDto>();
    }
}
