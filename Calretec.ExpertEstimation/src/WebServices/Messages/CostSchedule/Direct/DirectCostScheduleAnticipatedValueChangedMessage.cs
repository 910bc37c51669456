/*
 * Carries the anticipated values of direct cost schedule items for one project, keyed by item id.
 * The contract can be read by both protobuf-net and the data contract serializer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleAnticipatedValueChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializers need a parameterless constructor, and this one gives the base Guid.Empty as
        /// the project id.
        /// </summary>
        public DirectCostScheduleAnticipatedValueChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleAnticipatedValueChangedMessage(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// OverwriteList makes protobuf-net replace this map's contents on deserialization instead
        /// of merging into existing entries.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, CostScheduleAnticipatedValuesDto> AnticipatedValueByItemId { get; set; } = new Dictionary<Guid, CostScheduleAnticipatedValuesDto>();
    }
}
