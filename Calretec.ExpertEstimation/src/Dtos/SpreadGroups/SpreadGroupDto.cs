/*
 * A spread group record with id, name, description, unit and the ids of its assigned direct cost
 * schedules. ProtoInclude lets a SpreadGroupItemUpdateRequest travel as this type, marked by tag
 * 10001.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadGroups
{
    [ProtoContract]
    [DataContract]
    [ProtoInclude(10001, typeof(SpreadGroupItemUpdateRequest))]
    public class SpreadGroupDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initializer's list on read instead of
        /// appending to it.
        /// </summary>
        [ProtoMember(5, OverwriteList = true)]
        [DataMember]
        public List<Guid> AssignedDirectCostScheduleIds { get; set; } = new List<Guid>();
    }
}
