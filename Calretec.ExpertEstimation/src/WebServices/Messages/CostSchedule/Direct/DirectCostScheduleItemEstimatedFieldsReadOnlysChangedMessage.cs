/*
 * Maps direct cost schedule item ids to a read-only flag for their estimated fields, for one
 * project. The client id is set only when it is passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemEstimatedFieldsReadOnlysChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemEstimatedFieldsReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemEstimatedFieldsReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// The number 1 in ProtoMember is the wire tag; changing it would stop older payloads from
        /// filling this map.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> EstimatedFieldsReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
