/*
 * Holds resource flow results keyed by resource id, each an array of per-day results, together
 * with a calendar.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow
{
    [ProtoContract]
    [DataContract]
    public class ResourceFlowDto
    {
        [ProtoMember(2)]
        [DataMember]
        public CalendarDto Calendar { get; set; }

        /// <summary>
        /// This dictionary has a protobuf tag but no DataMember, so only protobuf-net serialises
        /// it.
        /// </summary>
        [ProtoMember(1)]
        public Dictionary<Guid, ResourceFlowResultDto[]> ResultsByResourceId { get; set; } = new Dictionary<Guid, ResourceFlowResultDto[]>();
    }
}
