/*
 * A versioned list of global defines under one list id.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.GlobalDefines
{
    [ProtoContract]
    [DataContract]
    public class GlobalDefineListDto
    {
        [DataMember, ProtoMember(1)]
        public Guid GlobalDefineListId { get; set; }

        [DataMember, ProtoMember(2)]
        public int Version { get; set; }

        /// <summary>
        /// Starts as an empty list, so a freshly built list object never holds null here.
        /// </summary>
        [DataMember, ProtoMember(3)]
        public List<GlobalDefineDto> GlobalDefines { get; set; } = new List<GlobalDefineDto>();
    }
}
