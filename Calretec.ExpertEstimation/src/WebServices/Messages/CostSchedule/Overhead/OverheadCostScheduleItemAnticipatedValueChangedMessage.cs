/*
 * Broadcasts anticipated values for overhead cost schedule items in a project, one
 * CostScheduleAnticipatedValuesDto per item id. Callers build it with the project id and then fill
 * the dictionary.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemAnticipatedValueChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemAnticipatedValueChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemAnticipatedValueChangedMessage(Guid projectId) : base(projectId)
        {
        }

        /// <summary>
        /// Starts empty. OverwriteList makes protobuf-net replace this dictionary on read rather
        /// than add entries to it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostScheduleAnticipatedValuesDto> AnticipatedValueByItemId { get; set; } = new Dictionary<Guid, CostScheduleAnticipatedValuesDto>();
    }
}
