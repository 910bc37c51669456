/*
 * Maps direct cost schedule item ids to a read-only flag for their duration, within one project
 * and optionally tagged with a client id through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemDurationReadOnlysChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemDurationReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemDurationReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// The map is initialized empty, so it is never null after construction unless a caller
        /// assigns null through the public setter.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> DurationReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
