/*
 * Snapshot of a project's name, client, description, status, creation time and total, plus four
 * flags: one for direct cost schedule items, and three for unfinished direct, overhead and
 * group-resource items. It is serializable data with no logic.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class WorkflowInfoDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Client { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public ProjectStatus ProjectStatus { get; set; }

        /// <summary>
        /// Created and ProjectTotal are nullable, so a missing value stays distinct from a default
        /// date or a zero total.
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public DateTimeOffset? Created { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public decimal? ProjectTotal { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public bool HasDirectCostScheduleItems { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public bool HasUnfinishedDirectItems { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public bool HasUnfinishedOverheadItems { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public bool HasUnfinishedGroupResources { get; set; }
    }
}
